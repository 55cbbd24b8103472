/*
 * Runs the route-finding stored procedures against the database named by config.ConnectionString
 * and returns their rows. Each method builds its own connection and command, binds two bus stop
 * IDs as NVarChar(10) parameters (or a point and radius for the boundary search), and fills a
 * DataTable through a SqlDataAdapter. Errors are not thrown: the exception message goes into the
 * ref strMessageLog and the method returns null, or 0 for the count check, so callers must test
 * the result or the log before using it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BusMapProject.BUS.DataTransferObject;

namespace BusMapProject.BUS.DataAccess
{
    public class ResultDA
    {
        /// <summary>
        /// Passes the centre BusStopCoorX, BusStopCoorY and the Radius as Float parameters and
        /// returns the procedure's rows unchanged; null means the call failed and strMessageLog
        /// says why.
        /// </summary>
        public static DataTable ViewBusStopInBoundaryDA(ref string strMessageLog, UpdateMapDTO umBusStopRadius)
        {
            cConnectDB cconnect = new cConnectDB();

            DataTable dt = new DataTable();

            SqlConnection conn = new SqlConnection(cconnect.GetConnect());

            SqlCommand cmd = new SqlCommand("SP_VIEWBUSSTOPINBOUNDARY");

            cmd.Connection = conn;

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@COORDINATE_X", SqlDbType.Float)).Value = umBusStopRadius.BusStopCoorX;
            cmd.Parameters.Add(new SqlParameter("@COORDINATE_Y", SqlDbType.Float)).Value = umBusStopRadius.BusStopCoorY;
            cmd.Parameters.Add(new SqlParameter("@RADIUS", SqlDbType.Float)).Value = umBusStopRadius.Radius;

            SqlDataAdapter da = new SqlDataAdapter(cmd);
            try
            {
                // Fill opens the connection for the call when it is closed, which is why there is
                // no explicit Open here.
                da.Fill(dt);
            }
            catch (Exception e)
            {
                // strMessageLog is written only on failure; on success it keeps whatever value the
                // caller passed in.
                strMessageLog = e.Message;
                return null;
            }
            conn.Close();

            return dt;
        }

        /// <summary>
        /// Three-way result: 0 when the query fails, 1 when it returns no rows, 2 when it returns
        /// at least one. Only the row count matters; the rows themselves are not read.
        /// </summary>
        public static int CheckBusStopInLineDA(ref string strMessageLog, string strBusStopID1, string strBusStopID2)
        {
            cConnectDB cconnect = new cConnectDB();

            DataTable dt = new DataTable();

            SqlConnection conn = new SqlConnection(cconnect.GetConnect());

            SqlCommand cmd = new SqlCommand("SP_VIEWLISTBUSROUTEBYIDinline");

            cmd.Connection = conn;

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@BS_STARTED_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID1;
            cmd.Parameters.Add(new SqlParameter("@BS_END_ID", SqlDbType.NVarChar, 10)).Value = strBusStopID2;

            SqlDataAdapter da = new SqlDataAdapter(cmd);
            try
            {
                da.Fill(dt);
            }
            catch (Exception e)
            {
                strMessageLog = e.Message;
                return 0;
            }
            conn.Close();

            if (dt.Rows.Count == 0)
            {
                return 1;  //hai tram xe khong cung tuyen
            }

            return 2; //hai tram xe cung tuyen
        }

        /// <summary>
        /// Returns SP_VIEWATLEASTROUTE's rows for the begin and end stop IDs as the procedure
        /// shapes them; an empty table means the call worked but found nothing, while null means it
        /// failed.
        /// </summary>
        public static DataTable ViewResultAtLeastBusRouteDA(ref string strMessageLog, string strBusStopBegin, string strBusStopEnd)
        {
            cConnectDB cconnect = new cConnectDB();

            DataTable dt = new DataTable();

            SqlConnection conn = new SqlConnection(cconnect.GetConnect());

            SqlCommand cmd = new SqlCommand("SP_VIEWATLEASTROUTE");

            cmd.Connection = conn;

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@BS_STARTED_ID", SqlDbType.NVarChar, 10)).Value = strBusStopBegin;

            cmd.Parameters.Add(new SqlParameter("@BS_END_ID", SqlDbType.NVarChar, 10)).Value = strBusStopEnd;

            SqlDataAdapter da = new SqlDataAdapter(cmd);
            try
            {
                da.Fill(dt);
            }

            catch (Exception e)
            {
                strMessageLog = e.Message;
                return null;
            }
            conn.Close();

            return dt;
        }

        /// <summary>
        /// Same steps as ViewResultAtLeastBusRouteDA, but with SP_VIEWATLEASTBS; the same
        /// null-versus-empty rule applies.
        /// </summary>
        public static DataTable ViewResultAtLeastBusStopDA(ref string strMessageLog, string strBusStopBegin, string strBusStopEnd)
        {
            cConnectDB cconnect = new cConnectDB();

            DataTable dt = new DataTable();

            SqlConnection conn = new SqlConnection(cconnect.GetConnect());

            SqlCommand cmd = new SqlCommand("SP_VIEWATLEASTBS");

            cmd.Connection = conn;

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@BS_STARTED_ID", SqlDbType.NVarChar, 10)).Value = strBusStopBegin;

            cmd.Parameters.Add(new SqlParameter("@BS_END_ID", SqlDbType.NVarChar, 10)).Value = strBusStopEnd;

            SqlDataAdapter da = new SqlDataAdapter(cmd);
            try
            {
                da.Fill(dt);
            }

            catch (Exception e)
            {
                strMessageLog = e.Message;
                return null;
            }
            conn.Close();

            return dt;
        }

        /// <summary>
        /// Same steps again with SP_VIEWSHORTESTPATH; callers must check for null before reading
        /// Rows.
        /// </summary>
        public static DataTable ViewResultShortestPathDA(ref string strMessageLog, string strBusStopBegin, string strBusStopEnd)
        {
            cConnectDB cconnect = new cConnectDB();

            DataTable dt = new DataTable();

            SqlConnection conn = new SqlConnection(cconnect.GetConnect());

            SqlCommand cmd = new SqlCommand("SP_VIEWSHORTESTPATH");

            cmd.Connection = conn;

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@BS_STARTED_ID", SqlDbType.NVarChar, 10)).Value = strBusStopBegin;
            cmd.Parameters.Add(new SqlParameter("@BS_END_ID", SqlDbType.NVarChar, 10)).Value = strBusStopEnd;

            SqlDataAdapter da = new SqlDataAdapter(cmd);
            try
            {
                da.Fill(dt);
            }

            catch (Exception e)
            {
                strMessageLog = e.Message;
                return null;
            }
            conn.Close();

            return dt;
        }
    }
}
