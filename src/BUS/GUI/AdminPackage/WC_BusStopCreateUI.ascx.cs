/*
 * Backs the admin "create bus stop" control. Page_Load registers the class for Ajax so the client
 * can call its AJAX methods. Three of them return the IDs, X values and Y values of
 * BusStopBL.bslist as parallel arrays, and the fourth adds a stop after an authorization check.
 * ExcelImport saves an uploaded Excel file under ~/temp, puts its path into the ck cookie and
 * redirects to the stop import view. WC_BusStopImportResultUI then reads that path back from ck to
 * load the file.
 */
using System;
using System.Collections.Generic;
using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.BusinessLogic;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BusMapProject.BUS.DataAccess;
using System.Web;

namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class WC_BusStopCreateUI : System.Web.UI.UserControl
    {
        public static string strPath = "";
        /// <summary>
        /// Read through VisitorState under the key "WC_BusStopCreateUI.ck". If nothing is stored
        /// there, it falls back to a new cookie named "path". Its Value carries the saved upload
        /// path to the import result control.
        /// </summary>
        public static HttpCookie ck { get { return VisitorState.Get("WC_BusStopCreateUI.ck", new HttpCookie("path")); } }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without this registration the client cannot call the AjaxMethod members below.
            Ajax.Utility.RegisterTypeForAjax(typeof(WC_BusStopCreateUI));
        }

        [Ajax.AjaxMethod]
        public System.Array loadAllBusStopInfo()
        {
            List<string> result = new List<string>();
            foreach (BusStopDTO o in BusStopBL.bslist)
            {
                result.Add(o.BusStopID);
            }
            return result.ToArray();
        }

        [Ajax.AjaxMethod]
        public System.Array loadAllBusStopCoorX()
        {
            List<float> result = new List<float>();
            foreach (BusStopDTO o in BusStopBL.bslist)
            {
                result.Add(o.BusStopCoorX);
            }
            return result.ToArray();
        }

        [Ajax.AjaxMethod]
        public System.Array loadAllBusStopCoorY()
        {
            List<float> result = new List<float>();
            foreach (BusStopDTO o in BusStopBL.bslist)
            {
                result.Add(o.BusStopCoorY);
            }
            return result.ToArray();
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
        
        public void ExcelImportX(Object sender, EventArgs e)
        {
            // Sets the DataAccessDA.token flag before redirecting to the stop import view. The
            // true argument ends the current response at the redirect.
            DataAccessDA.token = true;
            Response.Redirect("~/BUS.GUI/AdminPackage/DefaultA.aspx?viewtype=stopimport",true);
        }
        
        public void ExcelImport(Object sender, EventArgs e)
        {
            // This first message is the one left showing when File1 is null. Each later failure
            // branch overwrites it with a different message.
            lbThongBao.InnerText = "Vui lòng chọn file 0";
           string excel1= "application/vnd.ms-excel";
           string excel2 = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            if (File1 != null)
            {
                if (File1.Value=="")
                {
                    lbThongBao.InnerText = "Vui lòng chọn file 1";
                    File1.Focus();
                }
                else
                {
                    try
                    {
                        // Both checks must pass: the posted MIME type must be one of the two Excel
                        // types, and the extension (lower-cased) must be .xls or .xlsx. For
                        // example, "stops.XLSX" sent as the spreadsheetml type is accepted, while
                        // a .csv file is rejected.
                        if ((File1.PostedFile.ContentType == excel1 || File1.PostedFile.ContentType == excel2) && (Path.GetExtension(File1.PostedFile.FileName).ToLower() == ".xls" || Path.GetExtension(File1.PostedFile.FileName).ToLower() == ".xlsx"))
                        {
                            // Path.GetFileName keeps only the bare file name, dropping any folders
                            // sent by the client. An upload with the same name as an earlier one
                            // therefore lands on the same path under ~/temp.
                            string path = Server.MapPath("~/temp/" + Path.GetFileName(File1.PostedFile.FileName));
                            File1.PostedFile.SaveAs(path);
                            ck.Value = path;
                            // The cookie is set to expire four hours after the upload.
                            ck.Expires = DateTime.Now.AddHours(4);
                      
                          
                            Response.Redirect("~/BUS.GUI/AdminPackage/DefaultA.aspx?viewtype=stopimport",true);
                        }
                        else
                        {
                            lbThongBao.InnerText = "Vui lòng chọn file 2";
                        }

                    }
                    catch (Exception ex)
                    {
                        // Any exception from saving or redirecting ends up here, and only this
                        // message is shown.
                        lbThongBao.InnerText = "Không thể import được file này";
                    }
                }
            }
        }

    }
}
