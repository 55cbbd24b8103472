/*
 * Turns bus-path query results from the data-access layer into parallel lists of coordinates,
 * labels and route strings, plus an HTML travel description, for a map page to read. Each public
 * method first resets its group of lists. It then calls a BusStopDA, BusRouteDA or ResultDA query
 * and walks the returned rows, adding one entry per row to each list it fills, so index i in those
 * lists describes the same point or stop. The lists, counters and description live in VisitorState
 * under fixed "FindBusPathBL." keys, not in fields, so callers read them after the method that
 * fills them returns. The three detail methods and the name search share one group of lists, so
 * whichever of them ran last decides its contents.
 */
using BusMapProject.BUS.DataAccess;
using System.Data.SqlTypes;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;

namespace BusMapProject.BUS.BusinessLogic
{
    /// <summary>
    /// Stateless apart from the VisitorState-backed properties and two static fields. Every method
    /// is static and reports problems through the strMessageLog reference parameter or the
    /// description text, never by throwing on its own.
    /// </summary>
    public class FindBusPathBL
    {
        /// <summary>
        /// Put in front of each stop name written into the travel description by the detail
        /// methods.
        /// </summary>
        private const string strPrefixName = "trạm xe tại ";
        /// <summary>
        /// Font colour for the walking parts of the travel description and for the stop a walk
        /// leads to.
        /// </summary>
        private const string strColor = "DarkBlue";

        #region đường đi ngắn nhất / trạm xe ít nhất
        /// <summary>
        /// X coordinates of the last ViewBusPathByBusStopBL result, kept as strings. Parallel by
        /// index with arrPointList_CoorY and arrPointList_RouteType.
        /// </summary>
        public static System.Collections.ArrayList arrPointList_CoorX { get { return VisitorState.Get("FindBusPathBL.arrPointList_CoorX", new System.Collections.ArrayList()); } }
        public static System.Collections.ArrayList arrPointList_CoorY { get { return VisitorState.Get("FindBusPathBL.arrPointList_CoorY", new System.Collections.ArrayList()); } }
        /// <summary>
        /// Route type per point. The begin and end stops have no type of their own, so they copy
        /// the type of the first and last result point.
        /// </summary>
        public static System.Collections.ArrayList arrPointList_RouteType { get { return VisitorState.Get("FindBusPathBL.arrPointList_RouteType", new System.Collections.ArrayList()); } }
        public static int iPointList_Index = 0;

        public static DataTable dtbViewPointInResult;

        /// <summary>
        /// Finds a stored result between two stops and flattens it into the arrPointList lists. The
        /// order is the begin stop, then each result point in row order, then the end stop.
        /// </summary>
        public static void ViewBusPathByBusStopBL(ref string strMessageLog, string strResultType, string strBusStopID_Begin, string strBusStopID_End)
        {            
            string strResultID = "";

            DataTable dtbResult;

            // strResultType picks the query: "2" for fewest bus routes, "1" for fewest bus stops,
            // and any other value, null included, for shortest path.
            if (strResultType == "2")
            {
                dtbResult = ResultDA.ViewResultAtLeastBusRouteDA(ref strMessageLog, strBusStopID_Begin, strBusStopID_End);
            }
            else if (strResultType == "1")
            {
               dtbResult= ResultDA.ViewResultAtLeastBusStopDA(ref strMessageLog, strBusStopID_Begin, strBusStopID_End);
            }
            else
            {
                dtbResult = ResultDA.ViewResultShortestPathDA(ref strMessageLog, strBusStopID_Begin, strBusStopID_End);
            }
                  
            // A null table leaves strMessageLog as the DA call set it and leaves the point lists
            // untouched.
            if (dtbResult != null)
            {                
                if (dtbResult.Rows.Count > 0)
                {
                    // Only the first cell of the first row is used. It is the result ID that the
                    // point query below needs.
                    strResultID = dtbResult.Rows[0][0].ToString();
                    DataTable dtbPoints_1 = BusRouteDA.ViewPointInResultDA(ref strMessageLog, strResultID);
                    if (dtbPoints_1 != null)
                    {
                        // The lists are reset only after the points table loads. If that load
                        // returns null, the points from the previous call stay in place.
                        arrPointList_CoorX.Clear();
                        arrPointList_CoorY.Clear();
                        arrPointList_RouteType.Clear();

                        DataTable dtbBSBegin = BusStopDA.LoadBusStopCoordinateDA(ref strMessageLog, strBusStopID_Begin); //tram dau
                        DataTable dtbBSEnd = BusStopDA.LoadBusStopCoordinateDA(ref strMessageLog, strBusStopID_End); // trạm cuối

                        // Both end stops must resolve to a coordinate row. Otherwise the lists
                        // stay empty after the clears above.
                        if (dtbBSBegin != null && dtbBSEnd != null && dtbBSBegin.Rows.Count > 0 && dtbBSEnd.Rows.Count > 0)
                        {
                            // Trace: result points P1, P2, P3 give X list [begin, P1, P2, P3,
                            // end], five entries, with route types [t1, t1, t2, t3, t3]. Point
                            // rows are read as column 2 X, 3 Y, 4 route type.
                            arrPointList_CoorX.Add(dtbBSBegin.Rows[0][0].ToString());
                            arrPointList_CoorY.Add(dtbBSBegin.Rows[0][1].ToString());
                            arrPointList_RouteType.Add(dtbPoints_1.Rows[0][4].ToString());

                            foreach (DataRow row in dtbPoints_1.Rows)
                            {
                                arrPointList_CoorX.Add(row[2].ToString());
                                arrPointList_CoorY.Add(row[3].ToString());
                                arrPointList_RouteType.Add(row[4].ToString());
                            }

                            arrPointList_CoorX.Add(dtbBSEnd.Rows[0][0].ToString());
                            arrPointList_CoorY.Add(dtbBSEnd.Rows[0][1].ToString());
                            arrPointList_RouteType.Add(dtbPoints_1.Rows[dtbPoints_1.Rows.Count - 1][4].ToString());
                        }
                    }
                    else
                    {
                        // Reached when the point query returns null for an existing result ID.
                        strMessageLog = "Danh sách đường đi giữa 2 trạm này vẫn chưa cập nhật";
                    }          
                }
                else
                {
                    // An empty result table lands here, and strMessageLog gets the
                    // connection-failure text.
                    strMessageLog = "Không thể kết nối đến cơ sở dữ liệu";
                }

            }
        }
        #endregion


        #region tìm tất cả các trạm xe bus

        /// <summary>
        /// Number of stops in the all-stop lists. It stays zero until a load returns a non-null
        /// table.
        /// </summary>
        public static int iAllBusStopIndex { get { return VisitorState.Get("FindBusPathBL.iAllBusStopIndex", 0); } set { VisitorState.Set("FindBusPathBL.iAllBusStopIndex", value); } }
        public static System.Collections.ArrayList arrAllBusStopCoorX { get { return VisitorState.Get("FindBusPathBL.arrAllBusStopCoorX", new System.Collections.ArrayList()); } }
        public static System.Collections.ArrayList arrAllBusStopCoorY { get { return VisitorState.Get("FindBusPathBL.arrAllBusStopCoorY", new System.Collections.ArrayList()); } }
        public static System.Collections.ArrayList arrAllBusStopName { get { return VisitorState.Get("FindBusPathBL.arrAllBusStopName", new System.Collections.ArrayList()); } }
        public static System.Collections.ArrayList arrAllBusStopID { get { return VisitorState.Get("FindBusPathBL.arrAllBusStopID", new System.Collections.ArrayList()); } }
        public static System.Collections.ArrayList arrAllBusStopRouteList { get { return VisitorState.Get("FindBusPathBL.arrAllBusStopRouteList", new System.Collections.ArrayList()); } }

        /// <summary>
        /// Raw stop table from the last load, kept so loadBusStopListBL can return it without
        /// another query.
        /// </summary>
        private static DataTable dtbAllBusStop { get { return VisitorState.Get<DataTable>("FindBusPathBL.dtbAllBusStop", null); } set { VisitorState.Set("FindBusPathBL.dtbAllBusStop", value); } }

        /// <summary>
        /// Loads every bus stop into five parallel lists: ID, HTML label, X, Y and a comma-joined
        /// list of routes serving the stop.
        /// </summary>
        public static void LoadAllBusStopBL(ref string strMessageLog)
        {
            // All lists and the counter are reset before the query, so a failed query leaves them
            // empty rather than stale.
            arrAllBusStopCoorX.Clear();
            arrAllBusStopCoorY.Clear();
            iAllBusStopIndex = 0;
            arrAllBusStopName.Clear();
            arrAllBusStopID.Clear();
            arrAllBusStopRouteList.Clear();
            
            // Also replaces the cached table. A null result therefore makes loadBusStopListBL
            // return null as well.
            dtbAllBusStop = BusStopDA.LoadAllBusStopDA(ref strMessageLog);                
            
            if (dtbAllBusStop != null)
            {
                DataTable dtb;
                string strName = "";
                foreach (DataRow row in dtbAllBusStop.Rows)
                {
                    arrAllBusStopID.Add(row[0].ToString());
                    // Label is HTML: the stop ID in bold, a line break, then column 1 of the row.
                    arrAllBusStopName.Add("<b>" + row[0].ToString() + "</b><br>" + row[1].ToString());
                    arrAllBusStopCoorX.Add(row[2].ToString());
                    arrAllBusStopCoorY.Add(row[3].ToString());
                    // One extra query per stop to list the routes that pass it, so load time grows
                    // with the number of stops.
                    dtb = BusStopDA.ViewListRoute_ByBusStop(ref strMessageLog, row[0].ToString());
                    if (dtb != null)
                    {
                        foreach (DataRow row2 in dtb.Rows)
                        {
                            // Each route is written with a leading comma. Routes "01" and "19"
                            // build ",01,19", and the Substring below drops the first comma to
                            // give "01,19".
                            strName = strName + "," + row2[0].ToString();
                        }
                        if (strName.Length > 0)
                        {
                            strName = strName.Substring(1, strName.Length - 1);
                        }                       
                    }
                    // Added even when the route query returned null or no rows, as an empty
                    // string, so this list stays aligned by index with the other four.
                    arrAllBusStopRouteList.Add(strName);
                    strName = "";
                }
                // Equal to the length of each all-stop list after a successful load.
                iAllBusStopIndex = arrAllBusStopCoorX.Count;
            }
            
        }

        /// <summary>
        /// Returns the table from the most recent LoadAllBusStopBL call, or null if no load has
        /// succeeded.
        /// </summary>
        public static DataTable loadBusStopListBL()
        {
            return dtbAllBusStop;
        }

        #endregion


        #region lấy chi tiết đường đi ngắn nhất giữa 2 trạm xe bất kì

        /// <summary>
        /// Number of stops in the shared by-route lists, written by the three detail methods and by
        /// the name search.
        /// </summary>
        public static int iBusStopByRouteIndex { get { return VisitorState.Get("FindBusPathBL.iBusStopByRouteIndex", 0); } set { VisitorState.Set("FindBusPathBL.iBusStopByRouteIndex", value); } }
        public static System.Collections.ArrayList arrBusStopByRouteCoorX { get { return VisitorState.Get("FindBusPathBL.arrBusStopByRouteCoorX", new System.Collections.ArrayList()); } }
        public static System.Collections.ArrayList arrBusStopByRouteCoorY { get { return VisitorState.Get("FindBusPathBL.arrBusStopByRouteCoorY", new System.Collections.ArrayList()); } }
        public static System.Collections.ArrayList arrBusStopByRouteName { get { return VisitorState.Get("FindBusPathBL.arrBusStopByRouteName", new System.Collections.ArrayList()); } }
        public static System.Collections.ArrayList arrBusStopByRouteID { get { return VisitorState.Get("FindBusPathBL.arrBusStopByRouteID", new System.Collections.ArrayList()); } }
        public static System.Collections.ArrayList arrBusStopByRouteList { get { return VisitorState.Get("FindBusPathBL.arrBusStopByRouteList", new System.Collections.ArrayList()); } }
        /// <summary>
        /// Route number per stop. Only the detail methods fill this list.
        /// </summary>
        public static System.Collections.ArrayList arrBusStopByRouteNumber { get { return VisitorState.Get("FindBusPathBL.arrBusStopByRouteNumber", new System.Collections.ArrayList()); } }

        /// <summary>
        /// HTML travel description built by the detail methods. When nothing was found, or the
        /// query returned null, it holds a plain message instead.
        /// </summary>
        public static string strThongTinDuongDi { get { return VisitorState.Get("FindBusPathBL.strThongTinDuongDi", ""); } set { VisitorState.Set("FindBusPathBL.strThongTinDuongDi", value); } }
        /// <summary>
        /// Builds the stop lists and travel text for the fewest-routes path. ViewDetailAtLeastBSBL
        /// and ViewDetailShortestPathBL run the same loop over their own queries.
        /// </summary>
        public static void ViewDetailAtLeastRouteBL(ref string strMessageLog, string strBusStopBegin, string strBusStopEnd)
        {
            arrBusStopByRouteCoorX.Clear();
            arrBusStopByRouteCoorY.Clear();
            arrBusStopByRouteName.Clear();
            arrBusStopByRouteID.Clear();
            iBusStopByRouteIndex = 0;
            arrBusStopByRouteList.Clear();
            arrBusStopByRouteNumber.Clear();
            strThongTinDuongDi = "";
            // Set when a branch below leaves a sentence open that this row's stop name must
            // finish. It is cleared again once that name is written.
            bool bCheck = false;
            // "start" marks that no row has been handled yet, so the first row boards its route
            // instead of leaving one.
            string strRouteNumberCurrent = "start";
            // Holds column 6 of the previous row. The value "2" marks a segment that the text
            // treats as walking.
            string strBusRouteCurrent = "";
            DataTable dtbBusRoute;
            string strName = "";

            // Rows are read as: column 0 stop ID, 1 stop name, 3 X, 4 Y, 6 segment type, 7 route
            // number.
            DataTable dtbBusStopList = BusStopDA.ViewDetailAtLeastRouteDA(ref strMessageLog, strBusStopBegin, strBusStopEnd);
            if (dtbBusStopList != null)
            {
                if (dtbBusStopList.Rows.Count > 0)
                {
                    foreach (DataRow row in dtbBusStopList.Rows)
                    {
                        // Same comma-joined route list per stop as in LoadAllBusStopBL, one query
                        // per row.
                        dtbBusRoute = BusStopDA.ViewListRoute_ByBusStop(ref strMessageLog, row[0].ToString());
                        if (dtbBusRoute != null)
                        {
                            foreach (DataRow row2 in dtbBusRoute.Rows)
                            {
                                strName = strName + "," + row2[0].ToString();
                            }
                            if (strName.Length > 0)
                            {
                                strName = strName.Substring(1, strName.Length - 1);
                            }                            
                        }
                        // Added for each row, even an empty string, to keep the by-route lists
                        // aligned by index.
                        arrBusStopByRouteList.Add(strName);
                        strName = "";
                        arrBusStopByRouteCoorX.Add(row[3].ToString());
                        arrBusStopByRouteCoorY.Add(row[4].ToString());

                        // The text changes segment only when the route number in column 7 differs
                        // from the previous row's. Rows on the same route just add bullets.
                        if (strRouteNumberCurrent != row[7].ToString())
                        {
                            // A row whose type is not "2" starts or continues a bus ride.
                            if (row[6].ToString() != "2")
                            {
                                // On the first row, open with the boarding phrase. This stop's
                                // name then completes it.
                                if (strRouteNumberCurrent == "start")
                                {
                                    strThongTinDuongDi = strThongTinDuongDi + "Lên <b>tuyến số " + row[7].ToString() + " </b>ở ";
                                    bCheck = true;
                                }
                                else if (strBusRouteCurrent != "2")
                                {
                                    // Previous and next segments are both rides: close the old
                                    // route, then open the new one at this stop.
                                    strThongTinDuongDi = strThongTinDuongDi + " và xuống tại <b>tuyến số " + strRouteNumberCurrent + "</b>";
                                    strThongTinDuongDi = strThongTinDuongDi + "<br>Sau đó, lên <b>tuyến số " + row[7].ToString() + " tại </b>";
                                    bCheck = true;
                                }
                                else if (strBusRouteCurrent == "2")
                                {
                                    // Coming off a walk, name the route to board but leave bCheck
                                    // false. This stop then appears as the first bullet of the new
                                    // ride.
                                    strThongTinDuongDi = strThongTinDuongDi + " để lên <b>tuyến số " + row[7].ToString() + "</b>. Xe buýt sẽ đi qua các trạm theo thứ tự sau";
                                }
                            }
                            else
                            {
                                // Walking row: close the current ride and start a coloured walk
                                // line that this stop's name completes.
                                strThongTinDuongDi = strThongTinDuongDi + "<b> và xuống tại tuyến số " + strRouteNumberCurrent + "</b>";
                                strThongTinDuongDi += "<font color='" + strColor + "'><br><b>Đi bộ đến </b></font>";
                                bCheck = true;
                            }
                        }

                        // A new bullet starts only when no open sentence is waiting for this
                        // stop's name.
                        if (!bCheck)
                        {
                            strThongTinDuongDi = strThongTinDuongDi + "<br>- " + strPrefixName + row[1];
                        }
                        else
                        {
                            bCheck = false;
                            if (row[6].ToString() == "2")
                            {
                                // The walk destination is coloured like the walk phrase. A ride
                                // start instead gets the sentence that introduces the bullet list.
                                strThongTinDuongDi = strThongTinDuongDi + "<font color='" + strColor + "'>" + strPrefixName + row[1] + "</font>";
                            }
                            else
                            {
                                strThongTinDuongDi = strThongTinDuongDi + strPrefixName + row[1] + ". Xe buýt sẽ đi qua các trạm theo thứ tự sau";
                            }
                        }
                        // These are kept only after the text for this row is written, so the
                        // comparisons above see the previous row.
                        strBusRouteCurrent = row[6].ToString();
                        strRouteNumberCurrent = row[7].ToString();
                        arrBusStopByRouteNumber.Add(strRouteNumberCurrent);
                        arrBusStopByRouteID.Add(row[0].ToString());
                        arrBusStopByRouteName.Add("<b>" + row[0].ToString() + "</b><br>" + row[1].ToString());
                    }
                    // Closes the last ride. Trace: stops S1 and S2 on route 10, then S3 on route
                    // 20, all type 1, give "Lên tuyến số 10 ở trạm xe tại S1. ...", a bullet for
                    // S2, " và xuống tại tuyến số 10<br>Sau đó, lên tuyến số 20 tại trạm xe tại
                    // S3. ...", then " và xuống tuyến số 20".
                    strThongTinDuongDi = strThongTinDuongDi + " và xuống <b>tuyến số " + strRouteNumberCurrent + "</b>";
                    // Equal to the length of each by-route list this call filled.
                    iBusStopByRouteIndex = arrBusStopByRouteCoorX.Count;
                }
                else
                {
                    // An empty table gives a "no matching result" message and leaves the lists
                    // empty.
                    strThongTinDuongDi = "Không có kết quả nào phù hợp.";
                }
            }
            else
            {
                // A null table gives a database-connection message instead of a description.
                strThongTinDuongDi = "Không thể kết nối đến cơ sở dữ liệu.";
            }
        }
        //ít trạm xe nhất
        public static void ViewDetailAtLeastBSBL(ref string strMessageLog, string strBusStopBegin, string strBusStopEnd)
        {
            // Same resets as ViewDetailAtLeastRouteBL, so the lists and text reflect only this
            // call.
            arrBusStopByRouteCoorX.Clear();
            arrBusStopByRouteCoorY.Clear();
            arrBusStopByRouteName.Clear();
            arrBusStopByRouteID.Clear();
            iBusStopByRouteIndex = 0;
            arrBusStopByRouteList.Clear();
            arrBusStopByRouteNumber.Clear();
            strThongTinDuongDi = "";
            string strName = "";
            DataTable dtbBusRoute;
            bool bCheck = false;
            string strRouteNumberCurrent = "start";
            string strBusRouteCurrent = "";

            // Fed by the fewest-stops query, which uses the same column layout: 0 ID, 1 name, 3 X,
            // 4 Y, 6 type, 7 route number.
            DataTable dtbBusStopList = BusStopDA.ViewDetailAtLeastBSDA(ref strMessageLog, strBusStopBegin, strBusStopEnd);
            if (dtbBusStopList != null)
            {
                if (dtbBusStopList.Rows.Count > 0)
                {
                    foreach (DataRow row in dtbBusStopList.Rows)
                    {
                        dtbBusRoute = BusStopDA.ViewListRoute_ByBusStop(ref strMessageLog, row[0].ToString());
                        if (dtbBusRoute != null)
                        {
                            foreach (DataRow row2 in dtbBusRoute.Rows)
                            {
                                strName = strName + "," + row2[0].ToString();
                            }
                            if (strName.Length > 0)
                            {
                                strName = strName.Substring(1, strName.Length - 1);
                            }                            
                        }
                        arrBusStopByRouteList.Add(strName);
                        strName = "";
                        arrBusStopByRouteCoorX.Add(row[3].ToString());
                        arrBusStopByRouteCoorY.Add(row[4].ToString());

                        // The segment and text logic from here on matches ViewDetailAtLeastRouteBL
                        // line for line. A change to one of these loops needs the same change in
                        // the other two.
                        if (strRouteNumberCurrent != row[7].ToString())
                        {
                            if (row[6].ToString() != "2")
                            {
                                if (strRouteNumberCurrent == "start")
                                {
                                    strThongTinDuongDi = strThongTinDuongDi + "Lên <b>tuyến số " + row[7].ToString() + " </b>ở ";
                                    bCheck = true;
                                }
                                else if (strBusRouteCurrent != "2")
                                {
                                    strThongTinDuongDi = strThongTinDuongDi + " và xuống tại <b>tuyến số " + strRouteNumberCurrent + "</b>";
                                    strThongTinDuongDi = strThongTinDuongDi + "<br>Sau đó, lên <b>tuyến số " + row[7].ToString() + " tại </b>";
                                    bCheck = true;
                                }
                                else if (strBusRouteCurrent == "2")
                                {
                                    strThongTinDuongDi = strThongTinDuongDi + " để lên <b>tuyến số " + row[7].ToString() + "</b>. Xe buýt sẽ đi qua các trạm theo thứ tự sau";
                                }
                            }
                            else
                            {
                                strThongTinDuongDi = strThongTinDuongDi + "<b> và xuống tại tuyến số " + strRouteNumberCurrent + "</b>";
                                strThongTinDuongDi += "<font color='" + strColor + "'><br><b>Đi bộ đến </b></font>";
                                bCheck = true;
                            }
                        }

                        if (!bCheck)
                        {
                            strThongTinDuongDi = strThongTinDuongDi + "<br>- " + strPrefixName + row[1];
                        }
                        else
                        {
                            bCheck = false;
                            if (row[6].ToString() == "2")
                            {
                                strThongTinDuongDi = strThongTinDuongDi + "<font color='" + strColor + "'>" + strPrefixName + row[1] + "</font>";
                            }
                            else
                            {
                                strThongTinDuongDi = strThongTinDuongDi + strPrefixName + row[1] + ". Xe buýt sẽ đi qua các trạm theo thứ tự sau";
                            }
                        }
                        strBusRouteCurrent = row[6].ToString();
                        strRouteNumberCurrent = row[7].ToString();
                        arrBusStopByRouteNumber.Add(strRouteNumberCurrent);
                        arrBusStopByRouteID.Add(row[0].ToString());
                        arrBusStopByRouteName.Add("<b>" + row[0].ToString() + "</b><br>" + row[1].ToString());
                    }
                    // Appends the alighting phrase for the route of the last row.
                    strThongTinDuongDi = strThongTinDuongDi + " và xuống <b>tuyến số " + strRouteNumberCurrent + "</b>";
                    iBusStopByRouteIndex = arrBusStopByRouteCoorX.Count;
                }
                else
                {
                    strThongTinDuongDi = "Không có kết quả nào phù hợp.";
                }
            }
            else
            {
                strThongTinDuongDi = "Không thể kết nối đến cơ sở dữ liệu.";
            }
        }

        /// <summary>
        /// Same loop as the two methods above, fed by the shortest-path query. Only the order of
        /// the list resets differs.
        /// </summary>
        public static void ViewDetailShortestPathBL(ref string strMessageLog, string strBusStopBegin, string strBusStopEnd)
        {

            arrBusStopByRouteCoorX.Clear();
            arrBusStopByRouteCoorY.Clear();
            arrBusStopByRouteName.Clear();
            arrBusStopByRouteID.Clear();
            arrBusStopByRouteList.Clear();
            arrBusStopByRouteNumber.Clear();
            iBusStopByRouteIndex = 0;

            strThongTinDuongDi = "";
            string strName = "";
            DataTable dtbBusRoute;
            bool bCheck = false;
            string strRouteNumberCurrent = "start";
            string strBusRouteCurrent = "";


            // Must return the same column layout as the other detail queries, since the loop reads
            // columns 0, 1, 3, 4, 6 and 7.
            DataTable dtbBusStopList = BusStopDA.ViewDetailShortestPathDA(ref strMessageLog, strBusStopBegin, strBusStopEnd);
            if (dtbBusStopList != null)
            {
                if (dtbBusStopList.Rows.Count > 0)
                {
                    foreach (DataRow row in dtbBusStopList.Rows)
                    {
                        dtbBusRoute = BusStopDA.ViewListRoute_ByBusStop(ref strMessageLog, row[0].ToString());
                        if (dtbBusRoute != null)
                        {
                            foreach (DataRow row2 in dtbBusRoute.Rows)
                            {
                                strName = strName + "," + row2[0].ToString();
                            }
                            if (strName.Length > 0)
                            {
                                strName = strName.Substring(1, strName.Length - 1);
                            }
                        }
                        arrBusStopByRouteList.Add(strName);
                        strName = "";
                        arrBusStopByRouteCoorX.Add(row[3].ToString());
                        arrBusStopByRouteCoorY.Add(row[4].ToString());

                        // Text is built by the same route-change rules as
                        // ViewDetailAtLeastRouteBL.
                        if (strRouteNumberCurrent != row[7].ToString())
                        {
                            if (row[6].ToString() != "2")
                            {
                                if (strRouteNumberCurrent == "start")
                                {
                                    strThongTinDuongDi = strThongTinDuongDi + "Lên <b>tuyến số " + row[7].ToString() + " </b>ở ";
                                    bCheck = true;
                                }
                                else if (strBusRouteCurrent != "2")
                                {
                                    strThongTinDuongDi = strThongTinDuongDi + " và xuống tại <b>tuyến số " + strRouteNumberCurrent + "</b>";
                                    strThongTinDuongDi = strThongTinDuongDi + "<br>Sau đó, lên <b>tuyến số " + row[7].ToString() + " tại </b>";
                                    bCheck = true;
                                }
                                else if (strBusRouteCurrent == "2")
                                {
                                    strThongTinDuongDi = strThongTinDuongDi + " để lên <b>tuyến số " + row[7].ToString() + "</b>. Xe buýt sẽ đi qua các trạm theo thứ tự sau";
                                }
                            }
                            else
                            {
                                strThongTinDuongDi = strThongTinDuongDi + "<b> và xuống tại tuyến số " + strRouteNumberCurrent + "</b>";
                                strThongTinDuongDi += "<font color='" + strColor + "'><br><b>Đi bộ đến </b></font>";
                                bCheck = true;
                            }
                        }

                        if (!bCheck)
                        {
                            strThongTinDuongDi = strThongTinDuongDi + "<br>- " + strPrefixName + row[1];
                        }
                        else
                        {
                            bCheck = false;
                            if (row[6].ToString() == "2")
                            {
                                strThongTinDuongDi = strThongTinDuongDi + "<font color='" + strColor + "'>" + strPrefixName + row[1] + "</font>";
                            }
                            else
                            {
                                strThongTinDuongDi = strThongTinDuongDi + strPrefixName + row[1] + ". Xe buýt sẽ đi qua các trạm theo thứ tự sau";
                            }
                        }
                        strBusRouteCurrent = row[6].ToString();
                        strRouteNumberCurrent = row[7].ToString();
                        arrBusStopByRouteNumber.Add(strRouteNumberCurrent);
                        arrBusStopByRouteID.Add(row[0].ToString());
                        arrBusStopByRouteName.Add("<b>" + row[0].ToString() + "</b><br>" + row[1].ToString());
                    }
                    // As in the other detail methods, the last route is closed after the loop.
                    strThongTinDuongDi = strThongTinDuongDi + " và xuống <b>tuyến số " + strRouteNumberCurrent + "</b>";
                    iBusStopByRouteIndex = arrBusStopByRouteCoorX.Count;
                }
                else
                {
                    strThongTinDuongDi = "Không có kết quả nào phù hợp.";
                }
            }
            else
            {
                strThongTinDuongDi = "Không thể kết nối đến cơ sở dữ liệu.";
            }

        }
        #endregion


        #region tìm trạm xe theo tên
        /// <summary>
        /// Finds stops by name and fills the shared by-route lists. It returns
        /// arrBusStopByRouteList itself, whose entries are the comma-joined route strings per stop.
        /// </summary>
        public static ArrayList ViewBusStopDetailByNameBL(ref string strMessageLog, string strAddress)
        {           
            // arrBusStopByRouteNumber and strThongTinDuongDi are not reset here, so they keep
            // whatever an earlier detail call left.
            arrBusStopByRouteCoorX.Clear();
            arrBusStopByRouteCoorY.Clear();
            arrBusStopByRouteName.Clear();
            arrBusStopByRouteID.Clear();
            arrBusStopByRouteList.Clear();
            iBusStopByRouteIndex = 0;
            string strName = "";            
            DataTable dtbBusRoute;

            DataTable dtbBusStopList = BusStopDA.ViewBusStopDetailByNameDA(ref strMessageLog, strAddress);
            // A null table returns the list just cleared, with no message set here beyond what the
            // DA call wrote.
            if (dtbBusStopList == null) return arrBusStopByRouteList;
            foreach (DataRow row in dtbBusStopList.Rows)
            {
                dtbBusRoute = BusStopDA.ViewListRoute_ByBusStop(ref strMessageLog, row[0].ToString());
                if (dtbBusRoute != null)
                {
                    foreach (DataRow row2 in dtbBusRoute.Rows)
                    {
                        // Same comma-join and leading-comma trim as in LoadAllBusStopBL.
                        strName = strName + "," + row2[0].ToString();
                    }
                    if (strName.Length > 0)
                    {
                        strName = strName.Substring(1, strName.Length - 1);
                    }                   
                }
                arrBusStopByRouteList.Add(strName);
                strName = "";
                arrBusStopByRouteName.Add("<b>" + row[0].ToString() + "</b><br>" + row[1].ToString());
                // Here the coordinates come from columns 2 and 3, unlike columns 3 and 4 in the
                // detail queries.
                arrBusStopByRouteCoorX.Add(row[2].ToString());
                arrBusStopByRouteCoorY.Add(row[3].ToString());
                arrBusStopByRouteID.Add(row[0].ToString());
            }
            // Set from the row count, which matches the number of entries added to each list
            // above.
            iBusStopByRouteIndex = dtbBusStopList.Rows.Count;
            return arrBusStopByRouteList;
        }
        #endregion
    }
}
