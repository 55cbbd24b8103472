/*
 * Turns bus-route, bus-stop and line-segment data from BusRouteDA and DataAccessDA into lists,
 * DTOs and HTML for the map pages, keeping most results in static properties backed by
 * VisitorState keys instead of returning them. Callers run a loader and then read its output
 * property: ViewBusRouteDetailByIDBL fills _BusRoute, ViewAllBusRouteDetailBL the route name/ID
 * lists, LoadBusStopByRouteIDBL the four stop lists, ViewBusRouteInLineBL the point lists,
 * loadDetailRoute routedetail (which loadPointOfRoute then reads), setLineContent
 * lin/bst1/bst2/connectionpoint, and DrawLine lx/ly. busroutelist and linelist are plain static
 * fields loaded once when the type initializes. Failed BusRouteDA queries come back as message
 * strings, through the ref strMessageLog parameter or the return value.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.DataAccess;
using System.Collections;


namespace BusMapProject.BUS.BusinessLogic
{
    public class BusRouteBL
    {
        /// <summary>
        /// Route display names and route IDs as parallel lists: index i of each describes the same
        /// route. ViewAllBusRouteDetailBL refills both.
        /// </summary>
        public static ArrayList arrBusRouteName { get { return VisitorState.Get("BusRouteBL.arrBusRouteName", new ArrayList()); } }
        public static ArrayList arrBusRouteID { get { return VisitorState.Get("BusRouteBL.arrBusRouteID", new ArrayList()); } }
        /// <summary>
        /// Per-stop lists for one route, filled together by LoadBusStopByRouteIDBL so that one
        /// index refers to the same stop in all four.
        /// </summary>
        public static ArrayList arrBusStopByRouteCoorX { get { return VisitorState.Get("BusRouteBL.arrBusStopByRouteCoorX", new ArrayList()); } }
        public static ArrayList arrBusStopByRouteCoorY { get { return VisitorState.Get("BusRouteBL.arrBusStopByRouteCoorY", new ArrayList()); } }
        public static ArrayList arrBusStopByRouteName { get { return VisitorState.Get("BusRouteBL.arrBusStopByRouteName", new ArrayList()); } }
        public static ArrayList arrBusStopByRouteID { get { return VisitorState.Get("BusRouteBL.arrBusStopByRouteID", new ArrayList()); } }
        /// <summary>
        /// Polyline coordinates built by ViewBusRouteInLineBL, X and Y kept at the same index.
        /// </summary>
        public static ArrayList arrPointList_CoorX { get { return VisitorState.Get("BusRouteBL.arrPointList_CoorX", new ArrayList()); } }
        public static ArrayList arrPointList_CoorY { get { return VisitorState.Get("BusRouteBL.arrPointList_CoorY", new ArrayList()); } }
        /// <summary>
        /// Detail of the last route found by ViewBusRouteDetailByIDBL. The getter's default is
        /// null, and a lookup that finds no row leaves the previous value in place.
        /// </summary>
        public static BusRouteDTO _BusRoute { get { return VisitorState.Get<BusRouteDTO>("BusRouteBL._BusRoute", null); } set { VisitorState.Set("BusRouteBL._BusRoute", value); } }


        /// <summary>
        /// Copies the first result row into a BusRouteDTO by column position, so the stored
        /// procedure's column order must match these indexes (columns 0, 1 and 7 are not read). On
        /// success _BusRoute is replaced. With no rows or a failed query it keeps its old value,
        /// and strMessageLog gets a no-match or connection message that overwrites any error text
        /// the data layer wrote.
        /// </summary>
        public static void ViewBusRouteDetailByIDBL(ref string strMessageLog, string strRouteID)
        {
            DataTable dtbResult = BusRouteDA.ViewBusRouteDetailByIDDA(ref strMessageLog, strRouteID);
            BusRouteDTO busRouteTemp = new BusRouteDTO();
            if (dtbResult != null)
            {
                if (dtbResult.Rows.Count > 0)
                {
                    busRouteTemp.LuotVe = dtbResult.Rows[0][12].ToString();
                    busRouteTemp.LuotDi = dtbResult.Rows[0][11].ToString();
                    busRouteTemp.GhiChu = dtbResult.Rows[0][14].ToString();
                    busRouteTemp.LoaiXe = dtbResult.Rows[0][9].ToString();
                    busRouteTemp.ThoiGianHoatDong = dtbResult.Rows[0][10].ToString();
                    busRouteTemp.GianCach = dtbResult.Rows[0][8].ToString();
                    busRouteTemp.ThoiGianChuyen = dtbResult.Rows[0][13].ToString();
                    busRouteTemp.SoChuyen = dtbResult.Rows[0][6].ToString();
                    busRouteTemp.CuLy = dtbResult.Rows[0][5].ToString();
                    busRouteTemp.LoaiHinhHoatDong = dtbResult.Rows[0][4].ToString();
                    busRouteTemp.TenTuyen = dtbResult.Rows[0][3].ToString();
                    busRouteTemp.SoTuyen = dtbResult.Rows[0][2].ToString();
                    _BusRoute = busRouteTemp;
                }
                else
                {
                    strMessageLog = "Không có dữ liệu phù hợp";
                }
            }
            else
            {
                strMessageLog = "Kết nối Database có vấn đề";
            }
        }

        public static DataTable dtbViewPointInResult;

        /// <summary>
        /// Rebuilds the route name and ID lists from every row the open-route procedure returns,
        /// skipping rows whose column 1 reads "2". For a row ("5", "1", "08", "A - B") the name
        /// list gets "08. A - B" and the ID list "5". If the query fails, both lists stay empty and
        /// strMessageLog holds the exception text set by the data layer.
        /// </summary>
        public static void ViewAllBusRouteDetailBL(ref string strMessageLog)
        {
            // Cleared first so a new load never mixes with an earlier one.
            arrBusRouteName.Clear(); arrBusRouteID.Clear();
            DataTable dtbResult = BusRouteDA.ViewAllBusRouteDetailDA(ref strMessageLog);
            if (dtbResult != null)
            {
                string strBusRouteName = "";
                foreach (DataRow dtrDataRow in dtbResult.Rows)
                {
                    if (dtrDataRow[1].ToString() != "2")
                    {
                        strBusRouteName = dtrDataRow[2].ToString() + ". " + dtrDataRow[3].ToString();
                        arrBusRouteName.Add(strBusRouteName);
                        arrBusRouteID.Add(dtrDataRow[0].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Fills the four stop lists for one route and returns null on success. Otherwise it
        /// returns a message and also stores that message in strMessageLog. The lists are cleared
        /// before the query, so they are empty on every failure path.
        /// </summary>
        public static string LoadBusStopByRouteIDBL(ref string strMessageLog, string strBusRouteID)
        {
            arrBusStopByRouteCoorX.Clear();
            arrBusStopByRouteCoorY.Clear();
            arrBusStopByRouteName.Clear();
            arrBusStopByRouteID.Clear();
            DataTable dtbResult = BusRouteDA.LoadBusStopByRouteIDDA(ref strMessageLog, strBusRouteID);
            if (dtbResult != null)
            {
                if (dtbResult.Rows.Count > 0)
                {
                    foreach (DataRow dtrDataRow in dtbResult.Rows)
                    {
                        arrBusStopByRouteCoorX.Add(dtrDataRow[3].ToString());
                        arrBusStopByRouteCoorY.Add(dtrDataRow[4].ToString());
                        // Popup text: column 0 in bold, a line break, then column 1, each
                        // HTML-encoded so characters such as < in the data show as text. The ID
                        // list keeps column 0 unencoded.
                        arrBusStopByRouteName.Add("<b>" + HttpUtility.HtmlEncode(dtrDataRow[0].ToString()) + "</b>" + "<br>" + HttpUtility.HtmlEncode(dtrDataRow[1].ToString()));
                        arrBusStopByRouteID.Add(dtrDataRow[0].ToString());
                    }
                    return null;
                }
                else
                {
                    return strMessageLog = "Không có kết quả phù hợp";
                }
            }
            else
            {
                return strMessageLog = "Không kết nối được Database";
            }
        }

        /// <summary>
        /// Builds a route's polyline: the begin stop's coordinates first, then every stored route
        /// point in query order, then the end stop. With three stored points each list ends up with
        /// five entries. Returns null on success. Otherwise it returns a message and writes it into
        /// strMessageLog, with both lists left empty.
        /// </summary>
        public static string ViewBusRouteInLineBL(ref string strMessageLog, string strRouteID)
        {
            arrPointList_CoorX.Clear();
            arrPointList_CoorY.Clear();
            DataTable dtbResult = BusRouteDA.ViewPointInRouteIDDA(ref strMessageLog, strRouteID);
            if (dtbResult != null)
            {
                arrPointList_CoorX.Clear();
                arrPointList_CoorY.Clear();
                // Reuses strMessageLog; on success the data layer resets it to "".
                DataTable dtbResult_BeginEnd = BusRouteDA.LoadBusStopBeginEndByRouteIDDA(ref strMessageLog, strRouteID);
                if (dtbResult_BeginEnd != null)
                {
                    // Row 0 is taken as the begin stop and row 1 as the end stop. Any other row
                    // count is treated as a broken path and nothing is added.
                    if (dtbResult_BeginEnd.Rows.Count == 2)
                    {
                        arrPointList_CoorX.Add(dtbResult_BeginEnd.Rows[0][2].ToString());
                        arrPointList_CoorY.Add(dtbResult_BeginEnd.Rows[0][3].ToString());
                        foreach (DataRow dtrDataRow in dtbResult.Rows)
                        {
                            arrPointList_CoorX.Add(dtrDataRow[2].ToString());
                            arrPointList_CoorY.Add(dtrDataRow[3].ToString());
                        }
                        arrPointList_CoorX.Add(dtbResult_BeginEnd.Rows[1][2].ToString());
                        arrPointList_CoorY.Add(dtbResult_BeginEnd.Rows[1][3].ToString());
                        return null;
                    }
                    else
                    {
                        return strMessageLog = "Danh sách đường đi giữa 2 trạm này bị lỗi";
                    }
                }
                else
                {
                    return strMessageLog = "Không kết nối được Database";
                }
            }
            else
            {
                // Reached when the route-point query fails. A successful but empty result instead
                // yields just the two stop points.
                return strMessageLog = "Danh sách đường đi giữa 2 trạm này vẫn chưa cập nhật";
            }
        }

        /// <summary>
        /// Same HTML table as loadTable, but over the routes matched by name through
        /// LoadSearchBusRAsName.
        /// </summary>
        public static string searchByName(string strBRname)
        {
            DataAccessDA dataAccess = new DataAccessDA(); List<BusRouteDTO> lists = dataAccess.LoadSearchBusRAsName(strBRname);
            string strTable = '\n' + "<table width=450 border=1 align=center class=dstram>" + '\n';
            strTable += "<tr>" + '\n';
                strTable += "<td width=22></td>" + '\n';
                strTable += "<td width=32><b>Số tuyến</b></td>" + '\n';
                strTable += "<td width=127><b>Tên tuyến</b></td>" + '\n';

                strTable += "<td width=50><b>Tình trạng</b></td>" + '\n';
            strTable += "</tr>" + '\n';
            // Each row's first cell carries the route ID as its id for the page script
            // clickeditforroute. Route number and name are HTML-encoded.
            foreach (BusRouteDTO route in lists)
            {
                strTable += "<tr class = enable>" + '\n';
                    strTable += "<td id=" + route.nRouteID + " onclick=clickeditforroute(this.id)>" + "<a href=DefaultA.aspx?searchtype=tt&viewtype=routedetailed><img src=/Images/1349443233_stock_macro-watch-variable.png width=20px title= Xem chi tiết border=0 /></a></td>" + '\n';
                    strTable += "<td style=color:#333>" + HttpUtility.HtmlEncode(route.nRoutenumber) + "</td>" + '\n';
                    strTable += "<td style=color:#333>" + HttpUtility.HtmlEncode(route.strName) + "</td>" + '\n';
                    // bStatus true renders a green open link and false a red locked one. Both
                    // anchors use id "status"+ID and title ID, so for route 7
                    // fnChangeBusRouteStatus receives title "7" and id "status7".
                    if (route.bStatus)
                    {
                        strTable += "<td>" + "<a href= '#' id='status" + route.nRouteID + "' onclick='fnChangeBusRouteStatus(this.title,this.id)' title='" + route.nRouteID + "'><span style='color:green; font-weight:bold'>Mở </span>" + "<img src=/Images/1349458781_tick.png /></a></td>" + '\n';
                    }
                    else if (route.bStatus == false)
                    {
                        strTable += "<td>" + "<a href= '#' id='status" + route.nRouteID + "' onclick='fnChangeBusRouteStatus(this.title,this.id)' title='" + route.nRouteID + "'><span style='color:red; font-weight:bold'>Khóa </span>" + "<img src=/Images/1356525985_lock.png /></a></td>" + '\n';
                    }
                    
                strTable += " </tr>" + '\n';
            }
            strTable += "</table>" + '\n';
            return strTable;
        }
        /// <summary>
        /// Renders every route from a fresh loadRouteList call as an HTML table with a header row
        /// and one row per route, using the same cells and status links as searchByName.
        /// </summary>
        public static string loadTable()
        {
            List<BusRouteDTO> lists = loadRouteList();
            string strTable = '\n' + "<table width=450 border=1 align=center class=dstram>" + '\n';
            strTable += "<tr>" + '\n';
                strTable += "<td width=22></td>" + '\n';
                strTable += "<td width=32><b>Số tuyến</b></td>" + '\n';
                strTable += "<td width=127><b>Tên tuyến</b></td>" + '\n';

                strTable += "<td width=50><b>Tình trạng</b></td>" + '\n';
            strTable += "</tr>" + '\n';
            foreach (BusRouteDTO route in lists)
            {
                strTable += "<tr class = enable>" + '\n';
                    strTable += "<td id="+route.nRouteID+" onclick=clickeditforroute(this.id)>" + "<a href=DefaultA.aspx?searchtype=tt&viewtype=routedetailed><img src=/Images/1349443233_stock_macro-watch-variable.png width=20px title= Xem chi tiết border=0 /></a></td>" + '\n';
                    strTable += "<td style=color:#333>" + HttpUtility.HtmlEncode(route.nRoutenumber) + "</td>" + '\n';
                    strTable += "<td style=color:#333>" + HttpUtility.HtmlEncode(route.strName) + "</td>" + '\n';
                    if (route.bStatus)
                    {
                        strTable += "<td>" + "<a href= '#' id='status" + route.nRouteID + "' onclick='fnChangeBusRouteStatus(this.title,this.id)' title='" + route.nRouteID + "'><span style='color:green; font-weight:bold'>Mở </span>" + "<img src=/Images/1349458781_tick.png /></a></td>" + '\n';
                    }
                    else if (route.bStatus == false)
                    {
                        strTable += "<td>" + "<a href= '#' id='status" + route.nRouteID + "' onclick='fnChangeBusRouteStatus(this.title,this.id)' title='" + route.nRouteID + "'><span style='color:red; font-weight:bold'>Khóa </span>" + "<img src=/Images/1356525985_lock.png /></a></td>" + '\n';
                    }
                    
                strTable += " </tr>" + '\n';
            }
            strTable += "</table>" + '\n';
            return strTable;
        }
        /// <summary>
        /// Queries all routes through DataAccessDA on each call; unlike busroutelist, nothing is
        /// cached.
        /// </summary>
        public static List<BusRouteDTO> loadRouteList()
        {

            DataAccessDA dataAccess = new DataAccessDA(); List<BusRouteDTO> lists = dataAccess.LoadAllBusRoute();
            return lists;
        }
        /// <summary>
        /// Loads one route by ID into routedetail. loadPointOfRoute reads that property, so this
        /// must run first.
        /// </summary>
        public static void loadDetailRoute(int ID)
        {
            DataAccessDA dataAccess = new DataAccessDA(); BusRouteDTO route = dataAccess.LoadBusRByID(ID);
            routedetail = route;
        }
        /// <summary>
        /// Maps status 0 to closed and any other value to open, then writes to the database only
        /// when the stored flag differs.
        /// </summary>
        public static void changeStatus(int id, int status)
        {
            bool stat = true;
            if (status == 0)
            {
                stat = false;
            }
            DataAccessDA dataAccess = new DataAccessDA(); BusRouteDTO route = dataAccess.LoadBusRByID(id);
            if (route.bStatus != stat)
            {
                route.bStatus = stat;
                dataAccess.UpdateBusRouteStatus(route.nRouteID, stat);
            }

        }
        /// <summary>
        /// Rejects a route whose nRoutenumber matches one in busroutelist and returns a duplicate
        /// message. The check uses that cached list, not a fresh query. After the insert the cache
        /// is reloaded, so the next call sees the new route.
        /// </summary>
        public static string addRoute(BusRouteDTO input)
        {
            DataAccessDA dataAccess = new DataAccessDA();
            foreach (var route in busroutelist)
            {
                if (input.nRoutenumber == route.nRoutenumber)
                {
                    return "Số trạm xe đã bị trùng";
                }
            }

            dataAccess.InsertRoute(input);
            busroutelist = loadRouteList();
            return "Thêm tuyến xe mới thành công";
        }
        /// <summary>
        /// Passes the route to UpdateRoute and returns 0 whenever that call returns.
        /// </summary>
        public static int updateRoute(BusRouteDTO route)
        {

            DataAccessDA dataAccess = new DataAccessDA();
            dataAccess.UpdateRoute(route);
            return 0;
        }

        public static List<BUSLineDTO> loadLineall()
        {
            DataAccessDA dataAccess = new DataAccessDA();
            List<BUSLineDTO> lists = new List<BUSLineDTO>();
            dataAccess.LoadLineAll(lists);

            return lists;

        }
        /// <summary>
        /// Route currently shown in detail, set by loadDetailRoute. The getter's default is an
        /// empty BusRouteDTO.
        /// </summary>
        public static BusRouteDTO routedetail { get { return VisitorState.Get("BusRouteBL.routedetail", new BusRouteDTO()); } set { VisitorState.Set("BusRouteBL.routedetail", value); } }
        /// <summary>
        /// Line segment and its two end stops, set together by setLineContent.
        /// </summary>
        public static BUSLineDTO lin { get { return VisitorState.Get("BusRouteBL.lin", new BUSLineDTO()); } set { VisitorState.Set("BusRouteBL.lin", value); } }
        public static BusStopDTO bst1 { get { return VisitorState.Get("BusRouteBL.bst1", new BusStopDTO()); } set { VisitorState.Set("BusRouteBL.bst1", value); } }
        public static BusStopDTO bst2 { get { return VisitorState.Get("BusRouteBL.bst2", new BusStopDTO()); } set { VisitorState.Set("BusRouteBL.bst2", value); } }
        /// <summary>
        /// Initialised once when the type is first used, so these lists are shared by every caller.
        /// addRoute reloads busroutelist; nothing in this class reloads linelist.
        /// </summary>
        public static List<BusRouteDTO> busroutelist = BusRouteBL.loadRouteList();
        public static List<BUSLineDTO> linelist = loadLineall();
        public static cPoint bs1 = new cPoint();
        public static string connectionpoint { get { return VisitorState.Get("BusRouteBL.connectionpoint", ""); } set { VisitorState.Set("BusRouteBL.connectionpoint", value); } }
        /// <summary>
        /// Finds the segment with LineID id in linelist and stores it in lin. If none matches, lin
        /// keeps its previous value and the stop lookups use that value's nodes. It then loads the
        /// source and target stops into bst1 and bst2 and the segment's point string into
        /// connectionpoint.
        /// </summary>
        public static void setLineContent(int id)
        {
            foreach (BUSLineDTO l in linelist)
            {
                if (id == l.LineID)
                {
                    lin = l;
                    break;
                }
            }
            DataAccessDA dataAccess = new DataAccessDA();
            bst1 = dataAccess.loadBSbyID( lin.sourceNode);
            bst2 = dataAccess.loadBSbyID( lin.targetNode);
            string point = dataAccess.LoadPointString(id);
            connectionpoint = point;
        }
        /// <summary>
        /// Looks up segment id in linelist. Type 1 returns its source stop ID, 2 its target stop
        /// ID, and 3 the fixed text "request point list". An unknown id, or a known id with any
        /// other type, returns "check"; the break ends the search at the first match.
        /// </summary>
        public static string getLineContent(int id, int type)
        {
            foreach (BUSLineDTO l in linelist)
            {
                if (id == l.LineID)
                {
                    if (type == 1)
                    {
                        return l.sourceNode;
                    }
                    else if (type == 2)
                    {
                        return l.targetNode;
                    }
                    else if (type == 3)
                    {
                        return "request point list";
                    }
                    break;
                }
            }
            return "check";

        }
        /// <summary>
        /// Same lookup and results as getLineContent; Equals on an int compares by value, as ==
        /// does.
        /// </summary>
        public static string loadLineContent(int id, int type)
        {
            foreach (BUSLineDTO l in linelist)
            {
                if (id.Equals(l.LineID))
                {
                    if (type == 1)
                    {
                        return l.sourceNode;
                    }
                    else if (type == 2)
                    {
                        return l.targetNode;
                    }
                    else if (type == 3)
                    {
                        return "request point list";
                    }
                    break;
                }
            }
            return "check";

        }

        /// <summary>
        /// Builds the point string for routedetail's segments: t 1 uses line, t 2 uses line_t2, and
        /// any other t or an empty list gives "". The string starts with ':' and the first
        /// segment's source stop as "X,Y", then appends each segment's stored point string in
        /// order. With a first stop at 10,20 and point strings ":11,21" and ":12,22", the result is
        /// ":10,20:11,21:12,22".
        /// </summary>
        public static string loadPointOfRoute(int t)
        {
            string p = "";
            
            
            DataAccessDA dataAccess = new DataAccessDA();
            if (t == 1)
            {
                if (routedetail.line.Count>0)
                {
                    string BsID = loadLineContent(routedetail.line[0].LineID, 1);
                    string BsID1 = loadLineContent(routedetail.line[routedetail.line.Count-1].LineID, 2);
                    BusStopDTO bus = dataAccess.LoadBustopByID(BsID);
                    BusStopDTO bus1 = dataAccess.LoadBustopByID(BsID1);
                    p = ":" + bus.BusStopCoorX.ToString() + "," + bus.BusStopCoorY.ToString();
                    foreach (BUSLineDTO l in routedetail.line)
                    {
                        p += dataAccess.LoadPointString( l.LineID);
                    }
                }
                
            }else if (t == 2)
            {
                if (routedetail.line_t2.Count > 0)
                {
                    string BsID = loadLineContent(routedetail.line_t2[0].LineID, 1);
                    string BsID1 = loadLineContent(routedetail.line_t2[routedetail.line_t2.Count - 1].LineID, 2);
                    BusStopDTO bus = dataAccess.LoadBustopByID(BsID);
                    BusStopDTO bus1 = dataAccess.LoadBustopByID(BsID1);
                    p = ":" + bus.BusStopCoorX.ToString()+","+bus.BusStopCoorY.ToString();
                    foreach (BUSLineDTO l in routedetail.line_t2)
                    {
                        p += dataAccess.LoadPointString(l.LineID);
                    }
                }
            }
            return p;
        }
        /// <summary>
        /// X and Y halves of the points split out by DrawLine, kept at matching indexes.
        /// </summary>
        public static List<string> lx { get { return VisitorState.Get("BusRouteBL.lx", new List<string>()); } }
        public static List<string> ly { get { return VisitorState.Get("BusRouteBL.ly", new List<string>()); } }
        /// <summary>
        /// Builds "X,Y" for the source stop, then the segment's stored points, then ":X,Y" for the
        /// target stop. It splits that on ':' and each piece on ',' into lx and ly. For stops 1,2
        /// and 5,6 with stored points ":3,4", the string is "1,2:3,4:5,6", lx becomes 1,3,5 and ly
        /// becomes 2,4,6, and the string is returned. If id is not in linelist, line stays a new
        /// BUSLineDTO and the stop lookups use its default nodes.
        /// </summary>
        public static string DrawLine(int id)
        {
            lx.Clear();
            ly.Clear();
            BUSLineDTO line = new BUSLineDTO();
            foreach (BUSLineDTO l in linelist)
            {
                if (id == l.LineID)
                {
                    line = l;
                    break;
                }
            }
            DataAccessDA dataAccess = new DataAccessDA();
            string p = dataAccess.LoadPointString(id);
            // This local bs1 hides the static cPoint field of the same name.
            BusStopDTO bs1 = dataAccess.LoadBustopByID(line.sourceNode);
            BusStopDTO bs2 = dataAccess.LoadBustopByID(line.targetNode);
            String strPoint = bs1.BusStopCoorX + "," + bs1.BusStopCoorY + p + ":" + bs2.BusStopCoorX + "," + bs2.BusStopCoorY;
            char[] sparr = { ':' };
            String[] arrayPoint = strPoint.Split(sparr);

            List<string> lspoint = new List<string>();
            foreach (string sp in arrayPoint)
            {
                lspoint.Add(sp);
            }
            for (int i = 0; i < lspoint.Count; i++)
            {
                string[] xy = lspoint[i].Split(',');
                lx.Add(xy[0]);
                ly.Add(xy[1]);
            }


            return strPoint;
        }

    }
}
