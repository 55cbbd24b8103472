using System;
using System.Data.SqlClient;
using System.Data;

namespace BusMapProject.BUS.DataAccess
{
    public class BusStopDA
    {
        /// <summary>
        /// All stops in one table. On failure it returns null and the exception text, on success an
        /// empty message.
        /// </summary>
        public static DataTable LoadAllBusStopDA(ref string strMessageLog)
        {
            //Load cac ben tu csdl nap vao DataTable
            //Khai bao ket noi
            cConnectDB cdb = new cConnectDB();
            //Khai bao biinh dataTable de chua du lieu
            DataTable dt = new DataTable();
            //THuc hien truy vau du lieu
            //Khai bao doi tuong de  ket noi voi CSDL
            SqlConnection conn = new SqlConnection(cdb.GetConnect());
            //Khai bao doi tuong thuc hien truy van SQL
            SqlCommand com = new SqlCommand("SP_VIEWLISTBUSSTOP");
            // No parameters are added, so the procedure must accept none.
            com.Connection = conn;
            com.CommandType = CommandType.StoredProcedure;
            //Tao adapter dua vao commnad do
            SqlDataAdapter adap = new SqlDataAdapter(com);
            //Tra du lieu tu adapte ve dataTable
            try
            {
                adap.Fill(dt);
                strMessageLog = "";
            }
            catch (Exception exp)
            {
                strMessageLog = exp.Message;
                return null;
            }
            // Fill has already closed the connection it opened, so this call changes nothing.
            conn.Close();
            return dt;
        }

        /// <summary>
        /// Coordinates of one stop. The ID is sent as NVarChar(10), so anything longer is cut to 10
        /// characters.
        /// </summary>
        public static DataTable LoadBusStopCoordinateDA(ref string strMessageLog,string strBusStopID)
        {
            //Load cac ben tu csdl nap vao DataTable
            //Khai bao ket noi
            cConnectDB cdb = new cConnectDB();
            //Khai bao biinh dataTable de chua du lieu
            DataTable dt = new DataTable();
            //THuc hien truy vau du lieu
            //Khai bao doi tuong de  ket noi voi CSDL
            SqlConnection conn = new SqlConnection(cdb.GetConnect());
            //Khai bao doi tuong thuc hien truy van SQL
            SqlCommand com = new SqlCommand("SP_VIEWBUSSTOPCOORDINATEBYID");
            com.Parameters.Add(new SqlParameter("@BS_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID;
            com.Connection = conn;
            com.CommandType = CommandType.StoredProcedure;
            //Tao adapter dua vao commnad do
            SqlDataAdapter adap = new SqlDataAdapter(com);
            //Tra du lieu tu adapte ve dataTable
            try
            {
                adap.Fill(dt);
                strMessageLog = "";
            }
            catch (Exception exp)
            {
                strMessageLog = exp.Message;
                return null;
            }
            conn.Close();
            return dt;
        }

        /// <summary>
        /// Details of one stop by ID, following the same null-and-message rule as the other
        /// loaders.
        /// </summary>
        public static DataTable LoadBusStopDetailDA(ref string strMessageLog, string strBusStopID)
        {
            //Load cac ben tu csdl nap vao DataTable
            //Khai bao ket noi
            cConnectDB cdb = new cConnectDB();
            //Khai bao biinh dataTable de chua du lieu
            DataTable dt = new DataTable();
            //THuc hien truy vau du lieu
            //Khai bao doi tuong de  ket noi voi CSDL
            SqlConnection conn = new SqlConnection(cdb.GetConnect());
            //Khai bao doi tuong thuc hien truy van SQL
            SqlCommand com = new SqlCommand("SP_VIEWBUSSTOPDETAILBYID");
            com.Parameters.Add(new SqlParameter("@BS_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID;
            com.Connection = conn;
            com.CommandType = CommandType.StoredProcedure;
            //Tao adapter dua vao commnad do
            SqlDataAdapter adap = new SqlDataAdapter(com);
            //Tra du lieu tu adapte ve dataTable
            try
            {
                adap.Fill(dt);
                strMessageLog = "";
            }
            catch (Exception exp)
            {
                strMessageLog = exp.Message;
                return null;
            }
            conn.Close();
            return dt;
        }
        /// <summary>
        /// Looks a stop up by name. The name is sent as NVarChar(100), so longer names are cut to
        /// 100 characters.
        /// </summary>
        public static DataTable ViewBusStopDetailByNameDA(ref string strMessageLog, string strBusStopName)
        {
            //Load cac ben tu csdl nap vao DataTable
            //Khai bao ket noi
            cConnectDB cdb = new cConnectDB();
            //Khai bao biinh dataTable de chua du lieu
            DataTable dt = new DataTable();
            //THuc hien truy vau du lieu
            //Khai bao doi tuong de  ket noi voi CSDL
            SqlConnection conn = new SqlConnection(cdb.GetConnect());
            //Khai bao doi tuong thuc hien truy van SQL
            SqlCommand com = new SqlCommand("SP_VIEWBUSSTOPDETAILBYNAME");
            com.Parameters.Add(new SqlParameter("@BS_NAME", SqlDbType.NVarChar, 100)).Value = strBusStopName;
            com.Connection = conn;
            com.CommandType = CommandType.StoredProcedure;
            //Tao adapter dua vao commnad do
            SqlDataAdapter adap = new SqlDataAdapter(com);
            //Tra du lieu tu adapte ve dataTable
            try
            {
                adap.Fill(dt);
                strMessageLog = "";
            }
            catch (Exception exp)
            {
                strMessageLog = exp.Message;
                return null;
            }
            conn.Close();
            return dt;
        }
        /// <summary>
        /// Takes a begin and an end stop ID, both as NVarChar(10). The result is whatever the
        /// procedure returns for that pair.
        /// </summary>
        public static DataTable ViewDetailAtLeastRouteDA(ref string strMessageLog, string strBusStopID_Begin, string strBusStopID_End)
        {
            cConnectDB cdb = new cConnectDB();
            //Khai bao biinh dataTable de chua du lieu
            DataTable dt = new DataTable();
            //THuc hien truy vau du lieu
            //Khai bao doi tuong de  ket noi voi CSDL
            SqlConnection conn = new SqlConnection(cdb.GetConnect());
            //Khai bao doi tuong thuc hien truy van SQL
            SqlCommand com = new SqlCommand("SP_VIEWDETAILatleastroute");
            com.Parameters.Add(new SqlParameter("@BS_STARTED_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_Begin;
            com.Parameters.Add(new SqlParameter("@BS_END_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_End;
            com.Connection = conn;
            com.CommandType = CommandType.StoredProcedure;
            //Tao adapter dua vao commnad do
            SqlDataAdapter adap = new SqlDataAdapter(com);
            //Tra du lieu tu adapte ve dataTable
            try
            {
                adap.Fill(dt);
                strMessageLog = "";
            }
            catch (Exception exp)
            {
                strMessageLog = exp.Message;
                return null;
            }
            conn.Close();
            return dt;
        }
        /// <summary>
        /// Same inputs and error handling as ViewDetailAtLeastRouteDA, against a different
        /// procedure.
        /// </summary>
        public static DataTable ViewDetailAtLeastBSDA(ref string strMessageLog, string strBusStopID_Begin, string strBusStopID_End)
        {
            cConnectDB cdb = new cConnectDB();
            //Khai bao biinh dataTable de chua du lieu
            DataTable dt = new DataTable();
            //THuc hien truy vau du lieu
            //Khai bao doi tuong de  ket noi voi CSDL
            SqlConnection conn = new SqlConnection(cdb.GetConnect());
            //Khai bao doi tuong thuc hien truy van SQL
            SqlCommand com = new SqlCommand("SP_VIEWDETAILatleastbs");
            com.Parameters.Add(new SqlParameter("@BS_STARTED_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_Begin;
            com.Parameters.Add(new SqlParameter("@BS_END_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_End;
            com.Connection = conn;
            com.CommandType = CommandType.StoredProcedure;
            //Tao adapter dua vao commnad do
            SqlDataAdapter adap = new SqlDataAdapter(com);
            //Tra du lieu tu adapte ve dataTable
            try
            {
                adap.Fill(dt);
                strMessageLog = "";
            }
            catch (Exception exp)
            {
                strMessageLog = exp.Message;
                return null;
            }
            conn.Close();
            return dt;
        }
        /// <summary>
        /// Same inputs and error handling again. Only the procedure differs.
        /// </summary>
        public static DataTable ViewDetailShortestPathDA(ref string strMessageLog, string strBusStopID_Begin, string strBusStopID_End)
        {
            cConnectDB cdb = new cConnectDB();
            //Khai bao biinh dataTable de chua du lieu
            DataTable dt = new DataTable();
            //THuc hien truy vau du lieu
            //Khai bao doi tuong de  ket noi voi CSDL
            SqlConnection conn = new SqlConnection(cdb.GetConnect());
            //Khai bao doi tuong thuc hien truy van SQL
            SqlCommand com = new SqlCommand("SP_VIEWDETAILSHORTESTPATH");
            com.Parameters.Add(new SqlParameter("@BS_STARTED_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_Begin;
            com.Parameters.Add(new SqlParameter("@BS_END_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID_End;
            com.Connection = conn;
            com.CommandType = CommandType.StoredProcedure;
            //Tao adapter dua vao commnad do
            SqlDataAdapter adap = new SqlDataAdapter(com);
            //Tra du lieu tu adapte ve dataTable
            try
            {
                adap.Fill(dt);
                strMessageLog = "";
            }
            catch (Exception exp)
            {
                strMessageLog = exp.Message;
                return null;
            }
            conn.Close();
            return dt;
        }

        /// <summary>
        /// One stop ID in, the procedure's rows out. Null and a message on failure.
        /// </summary>
        public static DataTable ViewListRoute_ByBusStop(ref string strMessageLog, string strBusStopID)
        {
            cConnectDB cdb = new cConnectDB();
            //Khai bao biinh dataTable de chua du lieu
            DataTable dt = new DataTable();
            //THuc hien truy vau du lieu
            //Khai bao doi tuong de  ket noi voi CSDL
            SqlConnection conn = new SqlConnection(cdb.GetConnect());
            //Khai bao doi tuong thuc hien truy van SQL
            SqlCommand com = new SqlCommand("SP_VIEWLISTBUSSTOP_BY_BUSSTOP");
            com.Parameters.Add(new SqlParameter("@BS_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID;
            com.Connection = conn;
            com.CommandType = CommandType.StoredProcedure;
            //Tao adapter dua vao commnad do
            SqlDataAdapter adap = new SqlDataAdapter(com);
            //Tra du lieu tu adapte ve dataTable
            try
            {
                adap.Fill(dt);
                strMessageLog = "";
            }
            catch (Exception exp)
            {
                strMessageLog = exp.Message;
                return null;
            }
            conn.Close();
            return dt;
        }
    }
}
