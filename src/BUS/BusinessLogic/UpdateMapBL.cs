/*
 * Finds bus stops that lie close to each other and records them as pairs for walking links. It
 * also lists every bus-line path between two stops and picks and stores the best path for each
 * criterion. UpdateVirtualRouteBL fills six parallel pair lists read through VisitorState.
 * CreateWalkingRouteBL then uses up one pair per call through the shared iCount cursor, so it has
 * to be called once per recorded pair, in the same order. Navigate loads the lines, runs the
 * depth-first Core search into a list of ResultDTO, and passes one chosen result per type to
 * DataAccessDA.InsertResult; NavigateAll repeats this for every ordered pair of distinct stops.
 */
using BusMapProject.BUS.DataAccess;
using BusMapProject.BUS.DataTransferObject;
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.Web;

namespace BusMapProject.BUS.BusinessLogic
{
    public class UpdateMapBL
    {

        /// <summary>
        /// Passed unchanged as UpdateMapDTO.Radius to the boundary query in UpdateVirtualRouteBL.
        /// </summary>
        const String Radius = "0.005";
        /// <summary>
        /// The six lists are parallel: entry k of each one describes the same begin/end pair,
        /// because UpdateVirtualRouteBL adds to all of them together. Each read goes through
        /// VisitorState.Get with its own key and a new empty ArrayList as the fallback.
        /// </summary>
        public static ArrayList arrVirtualRoute_BSBegin { get { return VisitorState.Get("UpdateMapBL.arrVirtualRoute_BSBegin", new ArrayList()); } }
        public static ArrayList arrVirtualRoute_BSEnd { get { return VisitorState.Get("UpdateMapBL.arrVirtualRoute_BSEnd", new ArrayList()); } }
        public static ArrayList arrVirtualRoute_BSBegin_CoorX { get { return VisitorState.Get("UpdateMapBL.arrVirtualRoute_BSBegin_CoorX", new ArrayList()); } }
        public static ArrayList arrVirtualRoute_BSBegin_CoorY { get { return VisitorState.Get("UpdateMapBL.arrVirtualRoute_BSBegin_CoorY", new ArrayList()); } }
        public static ArrayList arrVirtualRoute_BSEnd_CoorX { get { return VisitorState.Get("UpdateMapBL.arrVirtualRoute_BSEnd_CoorX", new ArrayList()); } }
        public static ArrayList arrVirtualRoute_BSEnd_CoorY { get { return VisitorState.Get("UpdateMapBL.arrVirtualRoute_BSEnd_CoorY", new ArrayList()); } }

        /// <summary>
        /// Cursor into the pair lists; only CreateWalkingRouteBL moves it forward.
        /// </summary>
        public static int iCount { get { return VisitorState.Get("UpdateMapBL.iCount", 0); } set { VisitorState.Set("UpdateMapBL.iCount", value); } } //Use for create walking by first and last bus stop list

        public static DataTable ViewBusStopInBoundaryBL(ref string strMessageLog, UpdateMapDTO umBusStopRadius)
        {
            return ResultDA.ViewBusStopInBoundaryDA(ref strMessageLog, umBusStopRadius);
        }

        public static int CheckBusStopInLineBL(ref string strMessageLog, string strBusStopID1, string strBusStopID2)
        {
            return ResultDA.CheckBusStopInLineDA(ref strMessageLog, strBusStopID1, strBusStopID2);
        }

        public static void CreateWalkingRouteBL(string strDistance, string strTimeTravel)
        {

                // This is integer division, so 899 gives 14 and the link is created, while 900
                // gives 15 and it is skipped. A non-numeric strTimeTravel makes int.Parse throw
                // FormatException before iCount moves.
                if (int.Parse(strTimeTravel) / 60 < 15)
                {
                    BusRouteDA.CreateWalkingRouteDA(arrVirtualRoute_BSBegin[iCount].ToString(), arrVirtualRoute_BSEnd[iCount].ToString(), strDistance);
                }

                // Moves forward even when no link is created, so the cursor stays in step with the
                // caller's sequence of pairs.
                iCount = iCount + 1;
          
        }

        public static void UpdateVirtualRouteBL(ref string strMessageLog2, System.Data.DataRow dr1)
        {
            UpdateMapDTO umUpdateMapDTO = new UpdateMapDTO();

            // Column 0 is read as the stop ID and columns 2 and 3 as coordinates. The "r" format
            // keeps the double's full round-trip precision in the text.
            umUpdateMapDTO.BusStopCoorX = Convert.ToDouble(dr1[2]).ToString("r");
            umUpdateMapDTO.BusStopCoorY = Convert.ToDouble(dr1[3]).ToString("r");
            umUpdateMapDTO.Radius = Radius;
            DataTable dtBusStopInBoundary = ViewBusStopInBoundaryBL(ref strMessageLog2, umUpdateMapDTO);
            int iFlag = 0;
            // The query result can include dr1's own stop, which is why the ID check below is
            // needed.
            foreach (System.Data.DataRow dr2 in dtBusStopInBoundary.Rows)
            {
                if (dr1[0].ToString() != dr2[0].ToString())
                {
                    // The pair is recorded only when the check returns exactly 1; every other
                    // value is ignored.
                    iFlag = CheckBusStopInLineBL(ref strMessageLog2, dr1[0].ToString(), dr2[0].ToString());
                    if (iFlag == 1)
                    {
                        // All six lists grow by one together so their indexes stay aligned. A pair
                        // found again on a later call is added again.
                        arrVirtualRoute_BSBegin.Add(dr1[0].ToString());
                        arrVirtualRoute_BSEnd.Add(dr2[0].ToString());


                        arrVirtualRoute_BSBegin_CoorX.Add(Convert.ToDouble(dr1[2]).ToString("r"));
                        arrVirtualRoute_BSBegin_CoorY.Add(Convert.ToDouble(dr1[3]).ToString("r"));
                        arrVirtualRoute_BSEnd_CoorX.Add(Convert.ToDouble(dr2[2]).ToString("r"));
                        arrVirtualRoute_BSEnd_CoorY.Add(Convert.ToDouble(dr2[3]).ToString("r"));

                    }

                }

            }

        }

        /// <summary>
        /// Depth-first search over directed lines from node to lnode, with result used as the path
        /// stack. A line is followed only if no line already on the stack starts at its target, so
        /// no stop repeats. Each time lnode is reached, SetResult copies the current stack into
        /// res, so res ends up holding every such path. Example: lines A→B, B→C and A→C, with node
        /// A and lnode C, give two results, [A→B, B→C] and [A→C].
        /// </summary>
        public static void Core(String fnode, String node, List<BUSLineDTO> result, String lnode, List<BUSLineDTO> line, List<ResultDTO> res)
        {
            if (node.Equals(lnode))
            {
                SetResult(result, fnode, res);
                return;
            }
            foreach (BUSLineDTO l in line)
            {
                if (l.sourceNode.Equals(node) && !result.Exists(r => r.sourceNode.Equals(l.targetNode)))
                {
                    result.Add(l);

                    Core(fnode, l.targetNode, result, lnode, line, res);

                    // Pops the line after the recursive call so the stack is back to its earlier
                    // state before the next candidate is tried.
                    result.RemoveAt(result.Count - 1);
                }
            }
        }
        /// <summary>
        /// Copies the lines into a new ResultDTO, so later pops on reLine do not change the stored
        /// result. nodes counts stops: 3 lines give 4.
        /// </summary>
        public static void SetResult(List<BUSLineDTO> reLine, String fnode, List<ResultDTO> res)
        {

            ResultDTO r = new ResultDTO();
            foreach (BUSLineDTO aa in reLine)
            {

                r.addLine(aa);
            }
            r.nodes = reLine.Count + 1;
            res.Add(r);
        }

        public void insertResultToDatabase(List<ResultDTO> res)
        {
        }
        /// <summary>
        /// Needs a non-empty list; Navigate calls it only when at least one path was found. The
        /// strict &lt; keeps the earliest of equally long paths.
        /// </summary>
        public static ResultDTO releaseShortest(List<ResultDTO> res)
        {
            ResultDTO p = res[0];
            for (int i = 1; i < res.Count; i++)
            {
                if (res[i].getLength() < p.getLength())
                {
                    p = res[i];
                }
            }
            p.print = p.getnumber() + "la duong di ngan nhat voi do dai bang " + p.getLength();
            // getnumber returns "0" when some line on the path gets no route, and such a pick is
            // given ID 8888.
            if (p.getnumber().Equals("0"))
            {
                p.ID = 8888;
            }
            return p;
        }
        /// <summary>
        /// Same scan as releaseShortest, but it compares stop counts; ties keep the earlier path.
        /// </summary>
        public static ResultDTO releaseLeast(List<ResultDTO> res)
        {
            ResultDTO p = res[0];
            for (int i = 1; i < res.Count; i++)
            {
                if (res[i].nodes < p.nodes)
                {
                    p = res[i];
                }
            }

            p.print = p.getnumber() + "la duong di qua it tram nhat voi " + p.nodes + " tram";
            if (p.getnumber().Equals("0"))
            {
                p.ID = 8888;
            }
            return p;
        }

        public static ResultDTO releaseLeastChange(List<ResultDTO> res)
        {
            // This getnumber call fills res[0].change before it is compared. In the same way, the
            // getnumber call in the condition below sets res[i].change before the comparison reads
            // it. Paths whose getnumber is "0" are skipped, except res[0], which is the starting
            // pick.
            string st = res[0].getnumber();
            ResultDTO p = res[0];
            for (int i = 1; i < res.Count; i++)
            {
                if (!res[i].getnumber().Equals("0"))
                {
                    if (p.change > res[i].change)
                    {
                        p = res[i];
                    }
                }
            }
            p.print = p.getnumber() + " la duong it doi tuyen nhat voi " + (p.change) + " lan doi tuyen";
            if (p.getnumber().Equals("0"))
            {
                p.ID = 8888;
            }

            return p;
        }
        /// <summary>
        /// Type 1 stores the shortest path, type 2 the path with the fewest stops, and any other
        /// value the path with the fewest route changes, saved as type 3. Nothing is inserted when
        /// no path joins node1 and node2.
        /// </summary>
        public static void Navigate(int id, int type, String node1, String node2)
        {
            List<BusRouteDTO> route = new List<BusRouteDTO>();
            List<BUSLineDTO> line2 = new List<BUSLineDTO>();
            DataAccessDA a = new DataAccessDA();
            a.LoadLineAll(line2);
            a.LoadBusRouteAll(route, line2);

            List<BUSLineDTO> stackLine = new List<BUSLineDTO>();
            List<ResultDTO> stackResult = new List<ResultDTO>();

            Core(node1, node1, stackLine, node2, line2, stackResult);
            bool isRoute = false;
            if (stackResult.Count == 0)
            {
                isRoute = true;
            }

            if (!isRoute)
            {
                {
                    if (type == 1)
                    {
                        a.InsertResult(releaseShortest(stackResult), id, type);
                    }
                    else if (type == 2)
                    {
                        a.InsertResult(releaseLeast(stackResult), id, type);
                    }
                    else
                    {
                        a.InsertResult(releaseLeastChange(stackResult), id, 3);
                    }
                }


            }
        }
        public static void NavigateAll()
        {
            DataAccessDA data = new DataAccessDA();
            List<BusStopDTO> nodeAll = new List<BusStopDTO>();
            data.LoadNodeAll(nodeAll);
            int a = 1;
            int count1 = 0;
            foreach (BusStopDTO n1 in nodeAll)
            {
                foreach (BusStopDTO n2 in nodeAll)
                {
                    count1++;
                }
            }
            Console.WriteLine(count1);
            // Pairs are ordered, so both A→B and B→A are searched. Each pair uses three
            // consecutive ids: the first pair gets 1, 2 and 3, the next 4, 5 and 6.
            foreach (BusStopDTO n1 in nodeAll)
            {
                foreach (BusStopDTO n2 in nodeAll)
                {
                    if (!n1.BusStopID.Equals(n2.BusStopID))
                    {
                        Console.Write("<key>" + n1.BusStopID + " " + n2.BusStopID + "<key>");
                        Navigate(a, 1, n1.BusStopID, n2.BusStopID);

                        a++;

                        Navigate(a, 2, n1.BusStopID, n2.BusStopID);

                        a++;

                        Navigate(a, 3, n1.BusStopID, n2.BusStopID);

                        a++;
                    }
                }
            }


        }
    }
}
