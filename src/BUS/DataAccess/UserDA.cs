/*
 * Writes and reads per-user log rows keyed by a Facebook ID through three stored procedures:
 * SP_INSERTUSERLOG, SP_CHECKFACEBOOKID and SP_UPDATEUSERLOG. Each method builds its own
 * SqlConnection from cConnectDB.GetConnect() and binds the ID as a parameter, plus a timestamp for
 * insert and update. It then runs the command with SqlDataAdapter.Fill, which opens a closed
 * connection itself and closes it again afterwards. SQL errors come back as text: the two write
 * methods return an empty string on success, and the check reports through its ref argument.
 */
using System.Data;
using System.Data.SqlClient;
using System;

namespace BusMapProject.BUS.DataAccess
{
    public class UserDA
    {
        /// <summary>
        /// Returns an empty string on success or the SqlException message on a SQL error; an
        /// exception of any other type passes to the caller.
        /// </summary>
        public static string createUserInfoDA(string strFacebookID, DateTime dtNow)
        {
            cConnectDB connectDB = new cConnectDB();
            DataTable dtb = new DataTable();
            SqlConnection sqlConnection = new SqlConnection(connectDB.GetConnect());
            SqlCommand sqlCmd = new SqlCommand("SP_INSERTUSERLOG");
            sqlCmd.Connection = sqlConnection;
            sqlCmd.CommandType = CommandType.StoredProcedure;

            //input
            sqlCmd.Parameters.Add(new SqlParameter("@FACEBOOK_ID", SqlDbType.NVarChar, 50)).Value = strFacebookID;
            sqlCmd.Parameters.Add(new SqlParameter("@DATETIME ", SqlDbType.DateTime)).Value = dtNow;

            //store result in DatatTable
            SqlDataAdapter sqlAdp = new SqlDataAdapter(sqlCmd);
            try
            {
                // Fill runs the insert even though the filled table is then thrown away; only the
                // side effect of the procedure matters.
                sqlAdp.Fill(dtb);
                sqlConnection.Close();
                return "";
            }
            catch (SqlException error)
            {
                sqlConnection.Close();
                return error.Message;
            }
        }


        /// <summary>
        /// Returns true only when the procedure yields at least one row. A false result has two
        /// meanings, told apart by strMessageLog: empty when no row matched, the exception message
        /// when the call failed. On true the log is left as the caller passed it.
        /// </summary>
        public static Boolean checkUserInfoDA(ref string strMessageLog, string strFacebookID)
        {
            cConnectDB connectDB = new cConnectDB();
            DataTable dtb = new DataTable();
            SqlConnection sqlConnection = new SqlConnection(connectDB.GetConnect());
            SqlCommand sqlCmd = new SqlCommand("SP_CHECKFACEBOOKID");
            sqlCmd.Connection = sqlConnection;
            sqlCmd.CommandType = CommandType.StoredProcedure;

            //input
            sqlCmd.Parameters.Add(new SqlParameter("@FACEBOOK_ID ", SqlDbType.NVarChar, 50)).Value = strFacebookID;

            //store result in DatatTable
            SqlDataAdapter sqlAdp = new SqlDataAdapter(sqlCmd);
            try
            {
                sqlAdp.Fill(dtb);
            }
            catch (Exception ex)
            {
                strMessageLog = ex.Message;
                return false;
            }
            sqlConnection.Close();
            if (dtb.Rows.Count == 0)
            {
                strMessageLog = "";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same contract as createUserInfoDA: an empty string on success, the SqlException message
        /// otherwise, but it runs SP_UPDATEUSERLOG.
        /// </summary>
        public static string updateUserInfoDA(string strFacebookID, DateTime dtNow)
        {
            cConnectDB connectDB = new cConnectDB();
            DataTable dtb = new DataTable();
            SqlConnection sqlConnection = new SqlConnection(connectDB.GetConnect());
            SqlCommand sqlCmd = new SqlCommand("SP_UPDATEUSERLOG");
            sqlCmd.Connection = sqlConnection;
            sqlCmd.CommandType = CommandType.StoredProcedure;

            //input
            sqlCmd.Parameters.Add(new SqlParameter("@FACEBOOK_ID", SqlDbType.NVarChar, 50)).Value = strFacebookID;
            sqlCmd.Parameters.Add(new SqlParameter("@DATETIME ", SqlDbType.DateTime)).Value = dtNow;

            //store result in DatatTable
            SqlDataAdapter sqlAdp = new SqlDataAdapter(sqlCmd);
            try
            {
                sqlAdp.Fill(dtb);
                sqlConnection.Close();
                return "";
            }
            catch (SqlException error)
            {
                sqlConnection.Close();
                return error.Message;
            }
        }
    }
}
