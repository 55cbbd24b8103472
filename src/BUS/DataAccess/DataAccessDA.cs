/*
 * Reads and writes bus stops, lines joining a source stop to a target stop, routes and search
 * results in SQL Server, always through stored procedures. Rows come back as DataTables and are
 * turned into BusStopDTO, BUSLineDTO and BusRouteDTO objects by column position. Methods that
 * touch the database share the instance's single connection, opening it just before each command
 * and closing it right after. Routes have two directions: TURN true rows belong to line and TURN
 * false rows to line_t2, and writes keep that split with a separate 1-based order for each
 * direction. loadBusStopByRouteID shows the load order the route graph needs: stops, then lines,
 * then routes, because route loading links into the line list that is already filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.BusinessLogic;
namespace BusMapProject.BUS.DataAccess
{
    public class DataAccessDA
    {
        /// <summary>
        /// One connection per instance, built from config.ConnectionString and used by every
        /// method. Opening a SqlConnection that is already open throws, so calls on one instance
        /// must not overlap; methods that need a second lookup while working create another
        /// DataAccessDA.
        /// </summary>
        SqlConnection conn = new SqlConnection(config.ConnectionString);
        public static bool token;
        /// <summary>
        /// Both are replaced by each database method before use, so no command or adapter state
        /// carries over from one call to the next.
        /// </summary>
        SqlCommand command;
        SqlDataAdapter adapter;
        public string LoadResultContent()
        {
            return "null";

        }
        public List<BUSLineDTO> LoadResultLine()
        {
            List<BUSLineDTO> listline = new List<BUSLineDTO>();
            return listline;
        }
        /// <summary>
        /// Reads only the first row of the route detail procedure. An unknown id gives an empty
        /// table, and Rows[0] then throws before the connection is closed.
        /// </summary>
        public BusRouteDTO LoadBusRouteById(int id,Boolean turn)
        {
            command = new SqlCommand("SP_VIEWBUSROUTEDETAILBYIDALL", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BR_ID", SqlDbType.Int).Value = id;
            DataTable dt = new DataTable();
            adapter = new SqlDataAdapter(command);
            conn.Open();
            adapter.Fill(dt);
            BusRouteDTO br = new BusRouteDTO();
            // Columns by position: 0 is the id, 2 the route number and 3 the name. This is the
            // same layout LoadBusRByID reads in full.
            br.nRouteID = Int32.Parse(dt.Rows[0][0].ToString());
            br.strName = dt.Rows[0][3].ToString();
            br.nRoutenumber = Int32.Parse(dt.Rows[0][2].ToString());
            conn.Close();
            return br;
        }
        /// <summary>
        /// Builds one light route per row: id and name through the constructor, status from column
        /// 7 and route number from column 2; other fields are left as the constructor sets them.
        /// Boolean.Parse needs column 7's text to be True or False, which is what a bit value
        /// prints; anything else throws FormatException.
        /// </summary>
        public List<BusRouteDTO> LoadAllBusRoute()
        {
            List<BusRouteDTO> list = new List<BusRouteDTO>();
            DataTable dt = new DataTable();
            command = new SqlCommand("SP_VIEWLISTBUSROUTEALL", conn);
            command.CommandType = CommandType.StoredProcedure;
            adapter = new SqlDataAdapter(command);
            conn.Open();
            adapter.Fill(dt);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                BusRouteDTO br = new BusRouteDTO(Int32.Parse(dt.Rows[i][0].ToString()), dt.Rows[i][3].ToString());
                br.bStatus = Boolean.Parse(dt.Rows[i][7].ToString());
                br.nRoutenumber = Int32.Parse(dt.Rows[i][2].ToString());
                list.Add(br);
            }
            conn.Close();
            return list;
        }
        /// <summary>
        /// Fills Listroute with routes that carry only an id, then hands each direction's detail
        /// rows to addLine or addLine2 together with Listline. Listline must already be filled by
        /// LoadLineAll before this runs. Neither list is cleared first, so a second call appends a
        /// second copy of every route.
        /// </summary>
        public void LoadBusRouteAll(List<BusRouteDTO> Listroute, List<BUSLineDTO> Listline)
        {
            DataTable dt = new DataTable();
            command = new SqlCommand("SP_VIEWLISTBUSROUTEALL", conn);
            command.CommandType = CommandType.StoredProcedure;
            adapter = new SqlDataAdapter(command);
            conn.Open();
            adapter.Fill(dt);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                BusRouteDTO br = new BusRouteDTO(Int32.Parse(dt.Rows[i][0].ToString()));
                Listroute.Add(br);
            }
            conn.Close();
            //nạp bus_route_detail
            DataTable dtr = new DataTable();
            // Second pass reads the detail rows for TURN = true. In these rows column 0 is the
            // route id and column 1 the line id.
            command = new SqlCommand("SP_VIEWLISTBUSROUTEdetailALL", conn);
            command.Parameters.Add("@TURN", SqlDbType.Bit).Value = true;
            command.CommandType = CommandType.StoredProcedure;
            adapter = new SqlDataAdapter(command);
            conn.Open();
            adapter.Fill(dtr);
            // Each row is compared with every route, so the work grows with rows times routes.
            // Rows whose route id is not in Listroute are dropped. Lines reach a route in the
            // order the procedure returns its rows.
            for (int j = 0; j < dtr.Rows.Count; j++)
            {
                foreach (BusRouteDTO item in Listroute)
                {
                    if (item.nRouteID == Int32.Parse(dtr.Rows[j][0].ToString()))
                    {
                        item.addLine(Int32.Parse(dtr.Rows[j][1].ToString()), Int32.Parse(dtr.Rows[j][0].ToString()), Listline);

                    }
                }
            }
            conn.Close();
            // xuoat level 2 cho muc Listline_t2
            {
                // Third pass repeats the same match for the TURN = false rows and sends them to
                // addLine2 instead.
                DataTable dtr1 = new DataTable();
                command = new SqlCommand("SP_VIEWLISTBUSROUTEdetailALL", conn);
                command.Parameters.Add("@TURN", SqlDbType.Bit).Value = false;
                command.CommandType = CommandType.StoredProcedure;
                adapter = new SqlDataAdapter(command);
                conn.Open();
                adapter.Fill(dtr1);
                {
                    for (int j = 0; j < dtr1.Rows.Count; j++)
                    {
                        foreach (BusRouteDTO item in Listroute)
                        {
                            if (item.nRouteID == Int32.Parse(dtr1.Rows[j][0].ToString()))
                            {
                                item.addLine2(Int32.Parse(dtr1.Rows[j][1].ToString()), Int32.Parse(dtr1.Rows[j][0].ToString()), Listline);

                            }
                        }
                    }
                    conn.Close();
                }
            }
        }
        /// <summary>
        /// Appends one BUSLineDTO per row, built from columns 0–3: an int id, two text columns and
        /// a double from column 3. The list is not cleared first. InsertLine and UpdateLine reload
        /// lines through this method to find a line by its source and target.
        /// </summary>
        public void LoadLineAll(List<BUSLineDTO> Listline)
        {
            DataTable dt = new DataTable();
            command = new SqlCommand("SP_Viewallline", conn);
            command.CommandType = CommandType.StoredProcedure;
            adapter = new SqlDataAdapter(command);
            conn.Open();
            adapter.Fill(dt);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Every value goes through ToString before parsing. A database null prints as
                // empty text, which makes Int32.Parse or Double.Parse throw FormatException.
                BUSLineDTO busLine = new BUSLineDTO(Int32.Parse(dt.Rows[i][0].ToString()), dt.Rows[i][1].ToString(), dt.Rows[i][2].ToString(), Double.Parse(dt.Rows[i][3].ToString()));
                Listline.Add(busLine);
            }
            conn.Close();
        }
        /// <summary>
        /// Reads every stop but keeps only the id, the name from column 1 and the status from
        /// column 4; the coordinates are not read, unlike in LoadAllBusStop. The connection closes
        /// as soon as Fill returns, and the rows are parsed afterwards from the in-memory table.
        /// </summary>
        public void LoadNodeAll(List<BusStopDTO> Listnode)
        {
            DataTable dt = new DataTable();
            command = new SqlCommand("SP_VIEWLISTBUSSTOP", conn);
            command.CommandType = CommandType.StoredProcedure;
            conn.Open();
            //tra ve datatable
            adapter = new SqlDataAdapter(command);
            adapter.Fill(dt);
            conn.Close();
            //xuat level 2 BusStopDTO 
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                BusStopDTO busstop = new BusStopDTO(dt.Rows[i][0].ToString());
                busstop.BusStopName = dt.Rows[i][1].ToString();
                busstop.BusStopStatus = Int32.Parse(dt.Rows[i][4].ToString());
                Listnode.Add(busstop);
            }
        }
        /// <summary>
        /// Runs the same procedure twice, first with TURN true and then false, and appends both
        /// results to one list. Stops of the first direction therefore come first, and a stop used
        /// in both directions appears twice. Columns: 0 id, 1 name, 2 and 3 coordinates as float, 4
        /// status as int.
        /// </summary>
        public List<BusStopDTO> LoadBusStopOnBR(int id)
        {
            command = new SqlCommand("SP_VIEWBUSSTOPONTHEROUTEBYID", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BR_ID", SqlDbType.Int).Value = id;
            command.Parameters.Add("@TURN", SqlDbType.Bit).Value = true;
            DataTable dt = new DataTable();
            //tra ve datatable
            adapter = new SqlDataAdapter(command);
            conn.Open();
            adapter.Fill(dt);
            List<BusStopDTO> list = new List<BusStopDTO>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                BusStopDTO bs = new BusStopDTO(dt.Rows[i][0].ToString(), dt.Rows[i][1].ToString(), float.Parse(dt.Rows[i][2].ToString()), float.Parse(dt.Rows[i][3].ToString()), Int32.Parse(dt.Rows[i][4].ToString()));
                list.Add(bs);
            }
            conn.Close();
            // Second query for the opposite direction; only @TURN differs from the first.
            command = new SqlCommand("SP_VIEWBUSSTOPONTHEROUTEBYID", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BR_ID", SqlDbType.Int).Value = id;
            command.Parameters.Add("@TURN", SqlDbType.Bit).Value = false;
            DataTable dt1 = new DataTable();
            //tra ve datatable
            adapter = new SqlDataAdapter(command);
            conn.Open();
            adapter.Fill(dt1);
            for (int i = 0; i < dt1.Rows.Count; i++)
            {
                BusStopDTO bs = new BusStopDTO(dt1.Rows[i][0].ToString(), dt1.Rows[i][1].ToString(), float.Parse(dt1.Rows[i][2].ToString()), float.Parse(dt1.Rows[i][3].ToString()), Int32.Parse(dt1.Rows[i][4].ToString()));
                list.Add(bs);
            }
            conn.Close();
            return list;
        }
        /// <summary>
        /// Single-stop lookup with the same column layout as LoadBusStopOnBR. Any exception inside
        /// the try, whether from Open, from Fill, from a missing row or from a parse, closes the
        /// connection and returns null. Callers therefore get null instead of an exception.
        /// </summary>
        public BusStopDTO LoadBustopByID(string id)
        {
            command = new SqlCommand("SP_VIEWBUSSTOPDETAILBYIDALL", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BS_ID", SqlDbType.NVarChar).Value = id;
            DataTable dt = new DataTable();
            adapter = new SqlDataAdapter(command);
            try
            {
                conn.Open();
                adapter.Fill(dt);
                BusStopDTO bs = new BusStopDTO(dt.Rows[0][0].ToString(),dt.Rows[0][1].ToString(), float.Parse(dt.Rows[0][2].ToString()), float.Parse(dt.Rows[0][3].ToString()), Int32.Parse(dt.Rows[0][4].ToString()));
                conn.Close();
                return bs;
            }
            catch
            {
                conn.Close();
                return null;
            }
        }
        /// <summary>
        /// Full route load. Columns 0–14 of the first detail row fill every scalar field, then two
        /// more queries fill br.line (TURN true) and br.line_t2 (TURN false). Each added BUSLineDTO
        /// carries only its LineID, taken from column 1. br.line and br.line_t2 must be non-null
        /// lists after the parameterless constructor. An unknown id throws at Rows[0].
        /// </summary>
        public BusRouteDTO LoadBusRByID(int id)
        {
            command = new SqlCommand("SP_VIEWBUSROUTEDETAILBYIDALL", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BR_ID", SqlDbType.Int).Value = id;
            DataTable dt = new DataTable();
            adapter = new SqlDataAdapter(command);

            conn.Open();
            adapter.Fill(dt);
            BusRouteDTO br = new BusRouteDTO();
            br.nRouteID = Int32.Parse(dt.Rows[0][0].ToString());
            br.nRouteTypeID = Int32.Parse(dt.Rows[0][1].ToString());
            br.nRoutenumber = Int32.Parse(dt.Rows[0][2].ToString());
            br.strName = dt.Rows[0][3].ToString();
            br.strOperationtype = dt.Rows[0][4].ToString();
            br.strLength = dt.Rows[0][5].ToString();
            br.strQuantity = dt.Rows[0][6].ToString();
            // Status is parsed from text, so it must print as True or False.
            br.bStatus = Boolean.Parse(dt.Rows[0][7].ToString());
            br.strTiming = dt.Rows[0][8].ToString();
            br.strVehicle = dt.Rows[0][9].ToString();
            br.strOperationtime = dt.Rows[0][10].ToString();
            br.strTurn1 = dt.Rows[0][11].ToString();
            br.strTurn2 = dt.Rows[0][12].ToString();
            br.strDelaytime = dt.Rows[0][13].ToString();
            br.strNote = dt.Rows[0][14].ToString();
            conn.Close();
            DataTable dt1 = new DataTable();
            command = new SqlCommand("SP_VIEWBUSROUTEDETAILBYIDINLINES", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BR_ID", SqlDbType.Int).Value = id;
            command.Parameters.Add("@TURN", SqlDbType.Bit).Value = true;
            adapter = new SqlDataAdapter(command);
            conn.Open();
            adapter.Fill(dt1);
            // Lines are added in the order the procedure returns them. If this route is saved back
            // through UpdateRoute, each line's list position becomes its BS_ORDER.
            for (int i = 0; i < dt1.Rows.Count; i++)
            {
                BUSLineDTO line = new BUSLineDTO();
                line.LineID = Int32.Parse(dt1.Rows[i][1].ToString());
                br.line.Add(line);
            }
            conn.Close();
            DataTable dt2 = new DataTable();
            command = new SqlCommand("SP_VIEWBUSROUTEDETAILBYIDINLINES", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BR_ID", SqlDbType.Int).Value = id;
            command.Parameters.Add("@TURN", SqlDbType.Bit).Value = false;
            adapter = new SqlDataAdapter(command);
            conn.Open();
            adapter.Fill(dt2);
            for (int i = 0; i < dt2.Rows.Count; i++)
            {
                BUSLineDTO line = new BUSLineDTO();
                line.LineID = Int32.Parse(dt2.Rows[i][1].ToString());
                br.line_t2.Add(line);
            }
            conn.Close();
            return br;
        }
        /// <summary>
        /// Fills the same partial fields as LoadAllBusRoute (id, name, status and number) for each
        /// route the name procedure returns. A search with no match gives an empty list, not null.
        /// </summary>
        public List<BusRouteDTO> LoadSearchBusRAsName(string strName)
        {
            command = new SqlCommand("SP_VIEWBUSROUTEDETAILBYNAMEALL", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BR_NAME", SqlDbType.NVarChar).Value = strName;
            DataTable dt = new DataTable();
            adapter = new SqlDataAdapter(command);
            conn.Open();
            adapter.Fill(dt);
            List<BusRouteDTO> list = new List<BusRouteDTO>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                BusRouteDTO br = new BusRouteDTO();
                br.nRouteID = Int32.Parse(dt.Rows[i][0].ToString());
                br.strName = dt.Rows[i][3].ToString();
                br.bStatus = Boolean.Parse(dt.Rows[i][7].ToString());
                br.nRoutenumber = Int32.Parse(dt.Rows[i][2].ToString());
                list.Add(br);
            }
            conn.Close();
            return list;
        }
        /// <summary>
        /// Returns full stop records (id, name, coordinates and status) for the stops the name
        /// procedure returns. No match gives an empty list.
        /// </summary>
        public List<BusStopDTO> LoadSearchBustopAsName(string strName)
        {
            command = new SqlCommand("SP_VIEWBUSSTOPDETAILBYNAMEAll", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BS_NAME", SqlDbType.NVarChar).Value = strName;
            DataTable dt = new DataTable();
            adapter = new SqlDataAdapter(command);
            conn.Open();
            adapter.Fill(dt);
            List<BusStopDTO> list = new List<BusStopDTO>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                BusStopDTO bs = new BusStopDTO(dt.Rows[i][0].ToString(), dt.Rows[i][1].ToString(), float.Parse(dt.Rows[i][2].ToString()), float.Parse(dt.Rows[i][3].ToString()), Int32.Parse(dt.Rows[i][4].ToString()));
                list.Add(bs);
            }
            conn.Close();
            return list;
        }
        /// <summary>
        /// Works like LoadNodeAll but calls SP_VIEWLISTBUSSTOPALL and keeps the coordinates. It
        /// returns a new list instead of filling one passed in.
        /// </summary>
        public List<BusStopDTO> LoadAllBusStop()
        {
            List<BusStopDTO> list = new List<BusStopDTO>();
            DataTable dt = new DataTable();
            command = new SqlCommand("SP_VIEWLISTBUSSTOPALL", conn);
            command.CommandType = CommandType.StoredProcedure;
            adapter = new SqlDataAdapter(command);
            conn.Open();
            adapter.Fill(dt);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                BusStopDTO bs = new BusStopDTO(dt.Rows[i][0].ToString(), dt.Rows[i][1].ToString(), float.Parse(dt.Rows[i][2].ToString()), float.Parse(dt.Rows[i][3].ToString()), Int32.Parse(dt.Rows[i][4].ToString()));
                list.Add(bs);
            }
            conn.Close();
            return list;
        }
        /// <summary>
        /// Static method that builds its own DataAccessDA and loads stops, lines and routes in that
        /// order, because LoadBusRouteAll needs the filled line list. It returns the stops of route
        /// n in travel order, first direction then second. If no route has id n, it returns every
        /// stop instead.
        /// </summary>
        public static List<BusStopDTO> loadBusStopByRouteID(int n)
        {
            DataAccessDA da = new DataAccessDA();
            List<BusStopDTO> Listnode = new List<BusStopDTO>();
            List<BUSLineDTO> listline = new List<BUSLineDTO>();
            List<BusRouteDTO> ListRoute = new List<BusRouteDTO>();
            da.LoadNodeAll(Listnode);
            da.LoadLineAll(listline);
            da.LoadBusRouteAll(ListRoute, listline);
            bool flag = false;
            List<string> listresult = new List<string>();
            BusRouteDTO br = new BusRouteDTO();
            // The loop does not stop at the first match, so if ids repeat, the last matching route
            // is the one used.
            foreach (BusRouteDTO route in ListRoute)
            {
                if (route.nRouteID == n)
                {
                    flag = true;
                    br = route;
                }
            }

            List<BusStopDTO> listresultrouter = new List<BusStopDTO>();
            {
                if (flag == true)
                {
                    // thêm xử lý tuyến 1 chiều==============================
                    List<BUSLineDTO> turn = br.line;
                    // Both direction lists come from LoadBusRouteAll through addLine and addLine2.
                    // Their order is the row order of the detail procedure.
                    List<BUSLineDTO> turn2 = br.line_t2;
                    int i = 0;
                    // Each line adds its source stop, and the last line also adds its target, so a
                    // chain of lines becomes its stop sequence. For lines A→B, B→C, C→D: i=0 adds
                    // A, i=1 adds B, and i=2 equals Count−1, so it adds C and D, giving A, B, C,
                    // D. A route with a single line adds both ends and breaks.
                    foreach (BUSLineDTO it in turn)
                    {
                        if (turn.Count == 1)
                        {
                            listresult.Add(it.sourceNode.ToString());
                            listresult.Add(it.targetNode.ToString());
                            break;
                        }
                        if (i == turn.Count - 1)
                        {
                            listresult.Add(it.sourceNode.ToString());
                            listresult.Add(it.targetNode.ToString());
                        }
                        else
                        {
                            listresult.Add(it.sourceNode.ToString());
                            i++;
                        }
                    }
                    i = 0;
                    // The second direction is appended after the first using the same rule. A
                    // return trip D→C→B→A therefore makes the list A, B, C, D, D, C, B, A, with
                    // the shared turning stop twice.
                    foreach (BUSLineDTO it in turn2)
                    {
                        if (turn2.Count == 1)
                        {
                            listresult.Add(it.sourceNode.ToString());
                            listresult.Add(it.targetNode.ToString());
                            break;
                        }
                        if (i == turn2.Count - 1)
                        {
                            listresult.Add(it.sourceNode.ToString());
                            listresult.Add(it.targetNode.ToString());
                        }
                        else
                        {
                            listresult.Add(it.sourceNode.ToString());
                            i++;
                        }
                    }

                    // Maps each stop id to its loaded BusStopDTO by an exact, case-sensitive
                    // string match on BusStopID. The result follows the order of listresult, and
                    // ids with no matching stop are dropped. When both directions are empty the
                    // result is an empty list, not all stops.
                    foreach (string itlist in listresult)
                    {
                        foreach (BusStopDTO itBS in Listnode)
                        {
                            if (itlist.Equals(itBS.BusStopID))
                            {
                                listresultrouter.Add(itBS);
                            }
                        }
                    }
                }
                else
                {
                    // No route has id n, so the method falls back to the full stop list.
                    return Listnode;
                }
             
            }
            return listresultrouter;
        }
         //Load thông tin đường đi giữa các trạm
        public string LoadPointString(int id)
        {
            // Builds the drawing path of one line as text. It writes the start stop's coordinates,
            // then each stored shape point, then the end stop's coordinates, each as ":x,y". For a
            // start at (1, 2), one point (3, 4) and an end at (5, 6), the result is
            // ":1,2:3,4:5,6". Numbers are printed by float.ToString in the current culture.
            DataTable dt = new DataTable();
            command = new SqlCommand("SP_VIEWDETAILLINE", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@LINE_ID", SqlDbType.Int).Value = id;
            conn.Open();
            adapter = new SqlDataAdapter(command);
            adapter.Fill(dt);
            conn.Close();
            string tmpstr = "";
            // The values from loadLineContent(id, 1) and (id, 2) are used as the stop ids of the
            // line's two ends. LoadBustopByID returns null when a stop can't be read, and that
            // null then throws at the first coordinate access below.
            string BusStopStart = BusRouteBL.loadLineContent(id, 1);
            string BusStopEnd = BusRouteBL.loadLineContent(id, 2);
            DataAccessDA da = new DataAccessDA();
            BusStopDTO Bstmp1 = da.LoadBustopByID(BusStopStart);
            BusStopDTO Bstmp2 = da.LoadBustopByID(BusStopEnd);
            List<cSinglePoint> DanhSach = new List<cSinglePoint>();
            // point.order is stored, but the list is not sorted by it. Points are therefore joined
            // in the order the procedure returns them.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                cSinglePoint point = new cSinglePoint();
                point.pID = Int32.Parse(dt.Rows[i][0].ToString());
                point.LineID = Int32.Parse(dt.Rows[i][1].ToString());
                point.X = float.Parse(dt.Rows[i][2].ToString());
                point.Y = float.Parse(dt.Rows[i][3].ToString());
                point.order = Int32.Parse(dt.Rows[i][4].ToString());
                DanhSach.Add(point);
            }
            tmpstr = ":" + Bstmp1.BusStopCoorX.ToString() + "," + Bstmp1.BusStopCoorY.ToString();
            foreach (cSinglePoint point in DanhSach)
            {
                tmpstr = String.Concat(tmpstr, ":", point.X.ToString(), ",", point.Y.ToString());
            }
            tmpstr = String.Concat(tmpstr, ":", Bstmp2.BusStopCoorX.ToString(), ",", Bstmp2.BusStopCoorY.ToString());
            return tmpstr;
        }
        /// <summary>
        /// Same lookup as LoadBustopByID but without the try. A missing stop throws at Rows[0] and
        /// a bad value throws from Parse, instead of returning null. The connection is closed
        /// before parsing, so these exceptions leave it closed.
        /// </summary>
        public BusStopDTO loadBSbyID(string id)
        {

            DataTable dt = new DataTable();
            command = new SqlCommand("SP_VIEWBUSSTOPDETAILBYIDALL", conn);
            command.Parameters.Add("@BS_ID", SqlDbType.NVarChar).Value = id;
            command.CommandType = CommandType.StoredProcedure;
            conn.Open();
            adapter = new SqlDataAdapter(command);
            adapter.Fill(dt);
            conn.Close();
            BusStopDTO bs = new BusStopDTO();
            bs.BusStopID = dt.Rows[0][0].ToString();
            bs.BusStopName = dt.Rows[0][1].ToString();
            bs.BusStopCoorX = float.Parse(dt.Rows[0][2].ToString());
            bs.BusStopCoorY = float.Parse(dt.Rows[0][3].ToString());
            bs.BusStopStatus = Int32.Parse(dt.Rows[0][4].ToString());
            return bs;
        }
        //Chức năng thêm
        public void InsertDetailRoute(BusRouteDTO br)
        {
            // Writes one detail row per line for each direction, numbering BS_ORDER from 1
            // separately for TURN 1 (br.line) and TURN 0 (br.line_t2). For example, lines [5, 7]
            // and [8] give (5,1,1), (7,2,1) and (8,1,0). No route id is sent; InsertRoute calls
            // this right after inserting the route row. Each row is its own open, execute and
            // close with no transaction, so a failure partway keeps the rows already written.
            int order = 1;
            if (br.line.Count > 0)
            {
                foreach (BUSLineDTO it in br.line)
                {
                    command = new SqlCommand("SP_INSERTROUTEDETAIL", conn);
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add("@LINE_ID", SqlDbType.Int).Value = it.LineID;
                    command.Parameters.Add("@BS_ORDER", SqlDbType.Int).Value = order;
                    command.Parameters.Add("@TURN", SqlDbType.Bit).Value = 1;
                    conn.Open();
                    command.ExecuteNonQuery();
                    conn.Close();
                    order++;
                }
            }
            order = 1;
            if (br.line_t2.Count > 0)
            {
                foreach (BUSLineDTO it in br.line_t2)
                {
                    command = new SqlCommand("SP_INSERTROUTEDETAIL", conn);
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add("@LINE_ID", SqlDbType.Int).Value = it.LineID;
                    command.Parameters.Add("@BS_ORDER", SqlDbType.Int).Value = order;
                    command.Parameters.Add("@TURN", SqlDbType.Bit).Value = 0;
                    conn.Open();
                    command.ExecuteNonQuery();
                    conn.Close();
                    order++;
                }
            }
        }
        /// <summary>
        /// Rewrites every scalar field of route br.nRouteID except nRouteTypeID, then replaces its
        /// detail rows through UpdateDetailRoute. The route row is saved before the details are
        /// touched, so an error in the details leaves the new field values in place.
        /// </summary>
        public void UpdateRoute(BusRouteDTO br)
        {
            command = new SqlCommand("SP_UPDATEBUSROUTEbyID", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BR_ID", SqlDbType.Int).Value = br.nRouteID;
            command.Parameters.Add("@ROUTE_NUMBER", SqlDbType.Int).Value = br.nRoutenumber;
            command.Parameters.Add("@LENGHTH", SqlDbType.NVarChar).Value = br.strLength;
            command.Parameters.Add("@BR_NAME", SqlDbType.NVarChar).Value = br.strName;
            command.Parameters.Add("@OPERATION_TYPE", SqlDbType.NVarChar).Value = br.strOperationtype;
            command.Parameters.Add("@QUANTITY", SqlDbType.NVarChar).Value = br.strQuantity;
            command.Parameters.Add("@BR_STATUS", SqlDbType.Bit).Value = br.bStatus;
            command.Parameters.Add("@TIMING", SqlDbType.NVarChar).Value = br.strTiming;
            command.Parameters.Add("@VEHICLE_TYPE", SqlDbType.NVarChar).Value = br.strVehicle;
            command.Parameters.Add("@OPERATION_TIME", SqlDbType.NVarChar).Value = br.strOperationtime;
            command.Parameters.Add("@DEPARTURE_ROUTE  ", SqlDbType.NVarChar).Value = br.strTurn1;
            command.Parameters.Add("@RETURN_ROUTE", SqlDbType.NVarChar).Value = br.strTurn2;
            command.Parameters.Add("@DELAY_TIME", SqlDbType.NVarChar).Value = br.strDelaytime;
            command.Parameters.Add("@NOTE", SqlDbType.NVarChar).Value = br.strNote;
            conn.Open();
            command.ExecuteNonQuery();
            conn.Close();
            UpdateDetailRoute(br);
        }
        /// <summary>
        /// Replaces a route's detail rows. If either direction has lines, every existing detail row
        /// of the route is deleted first, then br.line is written with TURN 1 and br.line_t2 with
        /// TURN 0. If both lists are empty, nothing is deleted and the stored details stay as they
        /// were. The second-direction block can only run after the delete, because a non-empty
        /// line_t2 also meets the first condition.
        /// </summary>
        public void UpdateDetailRoute(BusRouteDTO br)
        {
            int order = 1;
            if (br.line.Count != 0 || br.line_t2.Count != 0)
            {
                command = new SqlCommand("SP_DELETEROUTEDETAIL", conn);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@BR_ID", SqlDbType.Int).Value = br.nRouteID;
                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();
                if (br.line.Count > 0)
                {
                    foreach (BUSLineDTO it in br.line)
                    {
                        command = new SqlCommand("SP_UPDATEROUTEDETAILBYID_S", conn);
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add("@BR_ID", SqlDbType.Int).Value = br.nRouteID;
                        command.Parameters.Add("@LINE_ID", SqlDbType.Int).Value = it.LineID;
                        command.Parameters.Add("@BS_ORDER", SqlDbType.Int).Value = order;
                        command.Parameters.Add("@TURN", SqlDbType.Bit).Value = 1;
                        conn.Open();
                        command.ExecuteNonQuery();
                        conn.Close();
                        order++;
                    }
                }
            }
            // The order restarts for the second direction. line_t2 = [9, 4] is stored as (9, order
            // 1) and (4, order 2), however many first-direction lines came before.
            order = 1;
            if (br.line_t2.Count != 0)
            {
                if (br.line_t2.Count > 0)
                {
                    foreach (BUSLineDTO it in br.line_t2)
                    {
                        command = new SqlCommand("SP_UPDATEROUTEDETAILBYID_S", conn);
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add("@BR_ID", SqlDbType.Int).Value = br.nRouteID;
                        command.Parameters.Add("@LINE_ID", SqlDbType.Int).Value = it.LineID;
                        command.Parameters.Add("@BS_ORDER", SqlDbType.Int).Value = order;
                        command.Parameters.Add("@TURN", SqlDbType.Bit).Value = 0;
                        conn.Open();
                        command.ExecuteNonQuery();
                        conn.Close();
                        order++;
                    }
                }
            }
        }
        /// <summary>
        /// Inserts the route row with all its fields, including nRouteTypeID; nRouteID is not sent.
        /// Its detail rows are then written by InsertDetailRoute.
        /// </summary>
        public void InsertRoute(BusRouteDTO br)
        {
            command = new SqlCommand("SP_INSERTROUTEWITHBUSTYPE", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@ROUTE_TYPE_ID", SqlDbType.Int).Value = br.nRouteTypeID;
            command.Parameters.Add("@ROUTE_NUMBER", SqlDbType.Int).Value = br.nRoutenumber;
            command.Parameters.Add("@LENGHTH", SqlDbType.NVarChar).Value = br.strLength;
            command.Parameters.Add("@BR_NAME", SqlDbType.NVarChar).Value = br.strName;
            command.Parameters.Add("@OPERATION_TYPE", SqlDbType.NVarChar).Value = br.strOperationtype;
            command.Parameters.Add("@QUANTITY", SqlDbType.NVarChar).Value = br.strQuantity;
            command.Parameters.Add("@BR_STATUS", SqlDbType.Bit).Value = br.bStatus;
            command.Parameters.Add("@TIMING", SqlDbType.NVarChar).Value = br.strTiming;
            command.Parameters.Add("@VEHICLE_TYPE", SqlDbType.NVarChar).Value = br.strVehicle;
            command.Parameters.Add("@OPERATION_TIME", SqlDbType.NVarChar).Value = br.strOperationtime;
            command.Parameters.Add("@DEPARTURE_ROUTE  ", SqlDbType.NVarChar).Value = br.strTurn1;
            command.Parameters.Add("@RETURN_ROUTE", SqlDbType.NVarChar).Value = br.strTurn2;
            command.Parameters.Add("@DELAY_TIME", SqlDbType.NVarChar).Value = br.strDelaytime;
            command.Parameters.Add("@NOTE", SqlDbType.NVarChar).Value = br.strNote;
            conn.Open();
            command.ExecuteNonQuery();
            conn.Close();
            InsertDetailRoute(br);
        }
        /// <summary>
        /// Changes only the status bit of route id. Other fields and the detail rows are left as
        /// they are.
        /// </summary>
        public void UpdateBusRouteStatus(int id, bool type)
        {
            command = new SqlCommand("SP_UPDATEBUSROUTESTATUSbyID", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BR_ID", SqlDbType.Int).Value = id;
            command.Parameters.Add("@BR_STATUS", SqlDbType.Bit).Value = type;
            conn.Open();
            command.ExecuteNonQuery();
            conn.Close();
        }
        /// <summary>
        /// Overwrites the name, coordinates and status of stop bs.BusStopID. Status is sent as
        /// TinyInt, so the value written must lie in 0–255.
        /// </summary>
        public void UpdateBusStop(BusStopDTO bs)
        {
            command = new SqlCommand("SP_UPDATEBUSSTOPALL", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BS_ID", SqlDbType.NVarChar).Value = bs.BusStopID;
            command.Parameters.Add("@BS_NAME", SqlDbType.NVarChar).Value = bs.BusStopName;
            command.Parameters.Add("@COORDINATE_X", SqlDbType.Float).Value = bs.BusStopCoorX;
            command.Parameters.Add("@COORDINATE_Y", SqlDbType.Float).Value = bs.BusStopCoorY;
            // When bs carries status 4, BusStopBL.detail.BusStopStatus is sent in its place.
            // BusStopBL.detail must therefore be set before an update that carries 4.
            if (bs.BusStopStatus == 4)
                command.Parameters.Add("@BS_STATUS", SqlDbType.TinyInt).Value = BusStopBL.detail.BusStopStatus;
            else command.Parameters.Add("@BS_STATUS", SqlDbType.TinyInt).Value = bs.BusStopStatus;
            conn.Open();
            command.ExecuteNonQuery();
            conn.Close();
        }
        /// <summary>
        /// Changes only the status of the stop with bs.BusStopID; the other fields of bs are not
        /// sent.
        /// </summary>
        public void UpdateBusStopStatus(BusStopDTO bs,int status)
        {
            command = new SqlCommand("SP_UPDATEBUSSTOPSTATUS", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BS_ID", SqlDbType.NVarChar).Value = bs.BusStopID;
            command.Parameters.Add("@BS_STATUS", SqlDbType.Int).Value = status;
            conn.Open();
            command.ExecuteNonQuery();
            conn.Close();
        }
        /// <summary>
        /// Inserts the id, name and coordinates of the stop; no status is sent.
        /// </summary>
        public void InsertBusStop(BusStopDTO bs)
        {
            command = new SqlCommand("SP_INSERTBUSSTOP", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BS_ID", SqlDbType.NVarChar).Value = bs.BusStopID;
            command.Parameters.Add("@BS_NAME", SqlDbType.NVarChar).Value = bs.BusStopName;
            command.Parameters.Add("@COORDINATE_X", SqlDbType.Float).Value = bs.BusStopCoorX;
            command.Parameters.Add("@COORDINATE_Y", SqlDbType.Float).Value = bs.BusStopCoorY;
            conn.Open();
            command.ExecuteNonQuery();
            conn.Close();
        }
        /// <summary>
        /// Adds a directed line between two stops. If a line with the same source and target
        /// already exists, it returns false and writes nothing; A→B and B→A count as different
        /// lines. After the insert it reloads all lines to learn the new LineID, then stores the
        /// shape points. It returns true once the line row is inserted, even if the reload finds no
        /// match and no points are written.
        /// </summary>
        public bool InsertLine(BUSLineDTO input)
        {
            DataAccessDA dadb = new DataAccessDA();
            List<BUSLineDTO> listline = new List<BUSLineDTO>();
            dadb.LoadLineAll(listline);
            foreach (BUSLineDTO it in listline)
            {
                if (it.sourceNode.Equals(input.sourceNode) && it.targetNode.Equals(input.targetNode)) return false;
            }
            command = new SqlCommand("SP_INSERTLINE", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BS_STARTED", SqlDbType.NVarChar).Value = input.sourceNode;
            command.Parameters.Add("@BS_END", SqlDbType.NVarChar).Value = input.targetNode;
            command.Parameters.Add("@DISTANCE", SqlDbType.Float).Value = input.nLength;
            conn.Open();
            command.ExecuteNonQuery();
            conn.Close();
            listline.Clear();
            dadb.LoadLineAll(listline);
            foreach (BUSLineDTO it in listline)
            {
                if (it.sourceNode.Equals(input.sourceNode) && it.targetNode.Equals(input.targetNode))
                {
                    int i = 0;
                    // Points are read by index i from the parallel lists point.x and point.y, so y
                    // needs at least as many entries as x. For x = [10, 20] and y = [1, 2], it
                    // sends (10, 1, order 1) and (20, 2, order 2).
                    foreach (float it1 in input.point.x)
                    {
                        command = new SqlCommand("SP_INSERTPOINT", conn);
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add("@LINE_ID", SqlDbType.NVarChar).Value = it.LineID;
                        command.Parameters.Add("@POINT_COORDINATE_X", SqlDbType.NVarChar).Value = input.point.x[i];
                        command.Parameters.Add("@POINT_COORDINATE_Y", SqlDbType.Float).Value = input.point.y[i];
                        command.Parameters.Add("@ORDER_POINT", SqlDbType.Float).Value = i + 1;
                        i++;
                        conn.Open();
                        command.ExecuteNonQuery();
                        conn.Close();
                    }
                    // Only the first line matching the source and target receives the points.
                    break;
                }
            }
            return true;
        }
        /// <summary>
        /// Updates the line row, deletes all its points, then inserts the points from input again.
        /// The line that gets the points is found again by source and target, not by input.LineID,
        /// and the first match receives them. Unlike InsertLine, it does no duplicate check and
        /// always returns true.
        /// </summary>
        public bool UpdateLine(BUSLineDTO input)
        {
            command = new SqlCommand("SP_UPDATELINE", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@LINE_ID", SqlDbType.Int).Value = input.LineID;
            command.Parameters.Add("@BS_STARTED", SqlDbType.NVarChar).Value = input.sourceNode;
            command.Parameters.Add("@BS_END", SqlDbType.NVarChar).Value = input.targetNode;
            command.Parameters.Add("@DISTANCE", SqlDbType.Float).Value = input.nLength;
            conn.Open();
            command.ExecuteNonQuery();
            conn.Close();
            command = new SqlCommand("SP_DELETEPOINT", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@LINE_ID", SqlDbType.Int).Value = input.LineID;
            conn.Open();
            command.ExecuteNonQuery();
            conn.Close();
            DataAccessDA dadb = new DataAccessDA();
            List<BUSLineDTO> listline = new List<BUSLineDTO>();
            dadb.LoadLineAll(listline);
            foreach (BUSLineDTO it in listline)
            {
                if (it.sourceNode.Equals(input.sourceNode) && it.targetNode.Equals(input.targetNode))
                {
                    int i = 0;
                    foreach (float it1 in input.point.x)
                    {
                        command = new SqlCommand("SP_INSERTPOINT", conn);
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.Add("@LINE_ID", SqlDbType.NVarChar).Value = it.LineID;
                        command.Parameters.Add("@POINT_COORDINATE_X", SqlDbType.NVarChar).Value = input.point.x[i];
                        command.Parameters.Add("@POINT_COORDINATE_Y", SqlDbType.Float).Value = input.point.y[i];
                        command.Parameters.Add("@ORDER_POINT", SqlDbType.Float).Value = i + 1;
                        i++;
                        conn.Open();
                        command.ExecuteNonQuery();
                        conn.Close();
                    }
                    break;
                }
            }
            return true;
        }
        /// <summary>
        /// Writes the detail rows of a result under result id id. Row i links line[i] with
        /// routeid[i] and gets RE_ORDER i+1, so routeid needs at least as many entries as line. A
        /// result whose ID is 8888 is skipped and nothing is written.
        /// </summary>
        public void InsertResultDetail(ResultDTO result, int id)
        {
            if (result.ID == 8888) return;
            for (int i = 0; i < result.line.Count; i++)
            {
                command = new SqlCommand("SP_INSERTdetailRESULT", conn);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@RE_ID", SqlDbType.Int).Value = id;
                command.Parameters.Add("@LINE_ID", SqlDbType.Int).Value = result.line[i].LineID;
                command.Parameters.Add("@BR_ID", SqlDbType.Int).Value = result.routeid[i];
                command.Parameters.Add("@RE_ORDER", SqlDbType.Int).Value = i + 1;
                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();
            }
        }
        /// <summary>
        /// Runs one procedure that takes no parameters; no rows are read back.
        /// </summary>
        public void DELETE_OLD_RESULT()
        {
            command = new SqlCommand("SP_TRAN_DELETETOUPDATEMAP", conn);
            command.CommandType = CommandType.StoredProcedure;
            conn.Open();
            command.ExecuteNonQuery();
            conn.Close();
        }
        /// <summary>
        /// Writes a result summary row, then its ordered detail rows; a result whose ID is 8888 is
        /// skipped entirely. The start is the first line's source and the end is the last line's
        /// target, so for lines A→B and B→C the row runs from A to C. result.line must not be
        /// empty, or line[0] throws. Distance comes from result.getLength(), the totals from nodes
        /// and change, and indicate is stored as the result type.
        /// </summary>
        public void InsertResult(ResultDTO result, int id,int indicate)
        {
            if (result.ID == 8888) return;
            command = new SqlCommand("SP_INSERTRESULT", conn);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@BS_STARTED", SqlDbType.NVarChar).Value = result.line[0].sourceNode;
            command.Parameters.Add("@BS_END", SqlDbType.NVarChar).Value = result.line[result.line.Count - 1].targetNode;
            command.Parameters.Add("@TOTAL_DISTANCE", SqlDbType.Float).Value = result.getLength();
            command.Parameters.Add("@TOTAL_BS", SqlDbType.Int).Value = result.nodes;
            command.Parameters.Add("@TOTAL_ROUTE", SqlDbType.Int).Value = result.change;
            command.Parameters.Add("@TYPE_RESULT", SqlDbType.Int).Value = indicate;
            conn.Open();
            command.ExecuteNonQuery();
            conn.Close();
            // Detail rows follow the same per-index rule as InsertResultDetail: line[i] with
            // routeid[i] at RE_ORDER i+1. Each row is written separately, with no enclosing
            // transaction.
            for (int i = 0; i < result.line.Count; i++)
            {
                command = new SqlCommand("SP_INSERTdetailRESULT", conn);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@LINE_ID", SqlDbType.Int).Value = result.line[i].LineID;
                command.Parameters.Add("@BR_ID", SqlDbType.Int).Value = result.routeid[i];
                command.Parameters.Add("@RE_ORDER", SqlDbType.Int).Value = i + 1;
                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();
            }
        }

    }
}
