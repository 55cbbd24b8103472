/*
 * Runs SQL Server stored procedures for bus routes, stops and result points, each through a new
 * connection from cConnectDB and a SqlDataAdapter that fills a DataTable. Each table-returning
 * method reports failure by returning null with the exception message in strMessageLog.
 * CreateWalkingRouteDA instead returns the message itself. BusRouteBL reads the returned tables by
 * column position, so each procedure's column order is part of the contract.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;

namespace BusMapProject.BUS.DataAccess
{
    public class BusRouteDA
    {
        /// <summary>
        /// Fetches the points of one result. The ID arrives as a string but is bound to an Int
        /// parameter, so a non-numeric value fails during Fill and is reported through
        /// strMessageLog like a database error. On success strMessageLog is left untouched.
        /// </summary>
        public static DataTable ViewPointInResultDA(ref string strMessageLog, string strResultID)
        {
            cConnectDB connectDB = new cConnectDB();
            DataTable dataTable_Result = new DataTable();
            SqlConnection connection = new SqlConnection(connectDB.GetConnect());
            SqlCommand command = new SqlCommand("SP_VIEWPOINTINRESULT");

            command.Connection = connection;
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("@RE_ID", SqlDbType.Int)).Value = strResultID;

            SqlDataAdapter sqlAdapter = new SqlDataAdapter(command);

            // Fill opens the closed connection itself and closes it again afterwards, also when it
            // throws.
            try
            {
                sqlAdapter.Fill(dataTable_Result);
            }
            catch (Exception ex)
            {
                strMessageLog = ex.Message;
                return null;
            }

            connection.Close();
            return dataTable_Result;
        }

        /// <summary>
        /// Inserts a walking link between two stops with the given distance. Returns "" on success
        /// and the SQL error text on a SqlException. Other exceptions, such as a distance string
        /// that cannot convert to Float, are not caught here.
        /// </summary>
        public static String CreateWalkingRouteDA(String BusStopID_Begin, String BusStopID_End, String strDistance)
        {
            cConnectDB connectDB = new cConnectDB();
            DataTable dataTable_Result = new DataTable();
            SqlConnection connection = new SqlConnection(connectDB.GetConnect());
            SqlCommand command = new SqlCommand("SP_INSERTVITUALROUTE");

            command.Connection = connection;
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("@BS_STARTED_ID", SqlDbType.NVarChar,10)).Value = BusStopID_Begin;
            command.Parameters.Add(new SqlParameter("@BS_END_ID", SqlDbType.NVarChar, 10)).Value = BusStopID_End;
            command.Parameters.Add(new SqlParameter("@DISTANCE", SqlDbType.Float)).Value = strDistance;
            SqlDataAdapter sqlAdapter = new SqlDataAdapter(command);

            try
            {
                sqlAdapter.Fill(dataTable_Result);
                connection.Close();
                return "";
            }
            catch (SqlException expsql)
            {
                connection.Close();
                return expsql.Message;
            }
        }



        /// <summary>
        /// Detail of one route. BusRouteBL reads columns 2 to 14 of its first row by position.
        /// </summary>
        public static DataTable ViewBusRouteDetailByIDDA(ref string strMessageLog, string strRouteID)
        {
            cConnectDB connectDB = new cConnectDB();
            DataTable dataTable_Result = new DataTable();
            SqlConnection connection = new SqlConnection(connectDB.GetConnect());
            SqlCommand command = new SqlCommand("SP_VIEWBUSROUTEDETAILBYID");

            command.Connection = connection;
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("@BR_ID", SqlDbType.Int)).Value = strRouteID;

            SqlDataAdapter sqlAdapter = new SqlDataAdapter(command);

            try
            {
                sqlAdapter.Fill(dataTable_Result);
            }
            catch (Exception ex)
            {
                strMessageLog = ex.Message;
                return null;
            }

            connection.Close();
            return dataTable_Result;
        }

        /// <summary>
        /// All routes from SP_VIEWLISTOPENBUSROUTE, with no parameters. ViewAllBusRouteDetailBL
        /// further drops rows whose column 1 is "2".
        /// </summary>
        public static DataTable ViewAllBusRouteDetailDA(ref string strMessageLog)
        {
            cConnectDB connectDB = new cConnectDB();
            DataTable dataTable_Result = new DataTable();
            SqlConnection connection = new SqlConnection(connectDB.GetConnect());
            SqlCommand command = new SqlCommand("SP_VIEWLISTOPENBUSROUTE");

            command.Connection = connection;
            command.CommandType = CommandType.StoredProcedure;

            SqlDataAdapter sqlAdapter = new SqlDataAdapter(command);

            try
            {
                sqlAdapter.Fill(dataTable_Result);
            }
            catch (Exception ex)
            {
                strMessageLog = ex.Message;
                return null;
            }

            connection.Close();
            return dataTable_Result;
        }

        /// <summary>
        /// Intermediate points of one route, with X in column 2 and Y in column 3 as
        /// ViewBusRouteInLineBL reads them.
        /// </summary>
        public static DataTable ViewPointInRouteIDDA(ref string strMessageLog, string strRouteID)
        {
            cConnectDB connectDB = new cConnectDB();
            DataTable dataTable_Result = new DataTable();
            SqlConnection connection = new SqlConnection(connectDB.GetConnect());
            SqlCommand command = new SqlCommand("SP_VIEWPOINTINROUTE");

            command.Connection = connection;
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("@BR_ID", SqlDbType.Int)).Value = strRouteID;

            SqlDataAdapter sqlAdapter = new SqlDataAdapter(command);

            try
            {
                sqlAdapter.Fill(dataTable_Result);
            }
            catch (Exception ex)
            {
                strMessageLog = ex.Message;
                return null;
            }

            connection.Close();
            return dataTable_Result;
        }

        public static DataTable LoadBusStopByRouteIDDA(ref string strMessageLog, string strBusRouteID)
        {
            #region Db Connection and Structure Create Query
            cConnectDB connectDB = new cConnectDB();
            DataTable dataTable_Temp = new DataTable();
            SqlConnection connection = new SqlConnection(connectDB.GetConnect());
            SqlCommand command = new SqlCommand("SP_VIEWBUSSTOPONTHEROUTEBYID");
            command.Parameters.Add(new SqlParameter("@BR_ID", SqlDbType.Int)).Value = strBusRouteID;
            command.Parameters.Add(new SqlParameter("@Turn", SqlDbType.Bit)).Value = true;
            command.Connection = connection;
            command.CommandType = CommandType.StoredProcedure;
            #endregion
            SqlDataAdapter sqlAdapter = new SqlDataAdapter(command);
            try
            {
                sqlAdapter.Fill(dataTable_Temp);
                strMessageLog = "";
            }
            catch (Exception expData)
            {
                strMessageLog = expData.Message;
                return null;
            }
            connection.Close();
            return dataTable_Temp;
        }

        /// <summary>
        /// Begin and end stops of a route. ViewBusRouteInLineBL requires exactly two rows, begin
        /// first, with coordinates in columns 2 and 3. This also clears strMessageLog on success.
        /// </summary>
        public static DataTable LoadBusStopBeginEndByRouteIDDA(ref string strMessageLog, string strBusRouteID)
        {
            #region Db Connection and Structure Create Query
            cConnectDB connectDB = new cConnectDB();
            DataTable dataTable_Temp = new DataTable();
            SqlConnection connection = new SqlConnection(connectDB.GetConnect());
            SqlCommand command = new SqlCommand("SP_VIEWBUSSTOPBEGINENDBYROUTEID");
            command.Parameters.Add(new SqlParameter("@BR_ID", SqlDbType.Int)).Value = strBusRouteID;
            command.Connection = connection;
            command.CommandType = CommandType.StoredProcedure;
            #endregion
            SqlDataAdapter sqlAdapter = new SqlDataAdapter(command);
            try
            {
                sqlAdapter.Fill(dataTable_Temp);
                strMessageLog = "";
            }
            catch (Exception expData)
            {
                strMessageLog = expData.Message;
                return null;
            }
            connection.Close();
            return dataTable_Temp;
        }
    }
}
