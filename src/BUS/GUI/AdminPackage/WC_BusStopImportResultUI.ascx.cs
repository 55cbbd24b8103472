/*
 * Loads the Excel file whose path WC_BusStopCreateUI left in its ck cookie and renders the rows as
 * an HTML table of stops to choose from. Page_Load checks that a path is present and then calls
 * ExportToGrid. ExportToGrid reads Sheet1 through the Jet OLE DB provider, accepts only two-column
 * sheets, builds the table markup and deletes the temp file. The outcome is recorded in
 * bImportSuccessful through VisitorState. AddNewBusStop then saves each chosen stop the same way
 * the create control does.
 */
using System;
using System.Web.UI;
using System.Xml.XPath;
using System.Data.OleDb;
using System.Data;
using System.IO;
using BusMapProject.BUS.DataAccess;
using BusMapProject.BUS.BusinessLogic;
using BusMapProject.BUS.DataTransferObject;

namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class WC_BusStopImportResultUI : UserControl
    {

        /// <summary>
        /// Starts as an empty table, so Rows.Count is 0 when the sheet could not be read.
        /// </summary>
        private DataTable dt = new DataTable();
        /// <summary>
        /// Read and written through VisitorState under the key
        /// "WC_BusStopImportResultUI.bImportSuccessful". It defaults to false.
        /// </summary>
        public static bool bImportSuccessful { get { return VisitorState.Get("WC_BusStopImportResultUI.bImportSuccessful", false); } set { VisitorState.Set("WC_BusStopImportResultUI.bImportSuccessful", value); } }
        private void ExportToGrid(string path)
        {
            // Jet 4.0 with "Excel 8.0" reads the Excel 97-2003 (.xls) workbook format. This is why
            // the failure message below recommends xls.
            OleDbConnection ExcelConn = new OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0; Data Source='" + path + "';Extended Properties=Excel 8.0;");

            OleDbDataAdapter ExcelAdapter = new OleDbDataAdapter("select * from [Sheet1$]", ExcelConn);
            DataSet ds = new DataSet();
            string s = "";
            try
            {
                // When Fill throws, for example because the file cannot be opened as .xls, the
                // exception text is kept in s and the import is marked failed.
                ExcelAdapter.Fill(ds, "[Sheet1$]");
            }
            catch (Exception ex)
            {
                bImportSuccessful = false;
                s = ex.Message;
                try
                {
                    using (StreamWriter outfile = new StreamWriter(@"D:\aaa.txt", true))
                    {
                        outfile.WriteLine("1");
                    }
                }
                catch (Exception) { } // the note is no part of the import: a missing drive or no right to write there must not stop it
            }
            // This branch runs when a table was loaded or Fill failed. After a failure there are
            // no tables, dt stays empty, and control goes to the else branch at the end. There the
            // saved error text is shown with the xls hint.
            if (ds.Tables.Count > 0 || s != "")
            {
                if (ds.Tables.Count > 0) dt = ds.Tables[0];
                ExcelConn.Close();
                if (dt.Rows.Count > 0)
                {
                    // Exactly two columns are expected: the stop ID first, then the stop name. Any
                    // other column count is rejected as not matching the import template.
                    if (dt.Columns.Count == 2)
                    {
                        // The hidden BusStopIndex input holds the row count. With 3 rows it is 3,
                        // and the rows get radio ids rad0 to rad2, ID cells tda0 to tda2 and name
                        // cells tdb0 to tdb2.
                        table.InnerHtml = "<input type='hidden' id='BusStopIndex' value=" + dt.Rows.Count + " /><table border='1' width='300' align=left class='dstram'>" + "\n";
                        table.InnerHtml += "<tr><td width='19'></td><td width='25' align=center><b>STT</b></td><td width='69' align=center><b>Mã Trạm</b></td><td width='187' align=center><b>Tên trạm</b></td></tr>" + "\n";
                        for (int k = 0; k < dt.Rows.Count; k++)
                        {
                            // The displayed number is k + 1, so the list starts at 1. Clicking a
                            // radio button passes its own id to fnBusStopBinding.
                            table.InnerHtml = table.InnerHtml + "<tr><td><input onclick='fnBusStopBinding(this.id)' type='radio' id='rad" + k + "' value='' name='group1' align=center></td><td align=center>" + (k + 1) + "</td><td align=center id='tda" + k + "' >" + dt.Rows[k][0].ToString() + "</td><td align=center id='tdb" + k + "' >" + dt.Rows[k][1].ToString() + "</td><tr>";
                        }
                        table.InnerHtml = table.InnerHtml + "</table>";
                        bImportSuccessful = true;
                        lb1.Text = "";
                    }
                    else
                    {
                        lb1.Text = "Lỗi: Nội dung file excel không đúng với mẫu import";
                        bImportSuccessful = false;
                        try
                        {
                            using (StreamWriter outfile = new StreamWriter(@"D:\aaa.txt", true))
                            {
                                outfile.WriteLine("3");
                            }
                        }
                        catch (Exception) { }
                    }
                }
                else
                {
                    lb1.Text = s + "\n" + "Bạn nên sử dụng file xls để import !";
                    bImportSuccessful = false;
                    try
                    {
                        using (StreamWriter outfile = new StreamWriter(@"D:\aaa.txt", true))
                        {
                            outfile.WriteLine("2");
                        }
                    }
                    catch (Exception) { }
                }
                // The temp file is removed once the sheet has been read, whether the import
                // succeeded or failed. This happens only inside the branch above.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            Ajax.Utility.RegisterTypeForAjax(typeof(WC_BusStopImportResultUI));
            // A null or empty cookie value both lead to the same invalid-file message, and no file
            // is read.
            if (WC_BusStopCreateUI.ck.Value != null)
            {
                if (WC_BusStopCreateUI.ck.Value != "")
                {
                    ExportToGrid(WC_BusStopCreateUI.ck.Value);
                }
                else 
                {
                    bImportSuccessful = false;
                    lb1.Text = "Lỗi: File excel không hợp lệ";
                }
            }
            else 
            {
                bImportSuccessful = false;
                lb1.Text = "Lỗi: File excel không hợp lệ";
            }
           
        }

        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string AddNewBusStop(string id, string StrName, string coord)
        {
            if (!login.CheckAuthorize()) throw new UnauthorizedAccessException();
         
            string[] coordinationArray = coord.Split(',');
            float x = float.Parse(coordinationArray[0]);
            float y = float.Parse(coordinationArray[1]);

            BusStopDTO busStopDTO = new BusStopDTO();
            busStopDTO.BusStopID = id;
            busStopDTO.BusStopName = StrName;
            busStopDTO.BusStopCoorX = x;
            busStopDTO.BusStopCoorY = y;

            string result = BusStopBL.addBusStop(busStopDTO);
            return result;
        }
    }
}
