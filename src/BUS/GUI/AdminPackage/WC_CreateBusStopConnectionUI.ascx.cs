/*
 * Backs the admin control for linking two bus stops. Page_Load registers the class for Ajax and
 * loads all stops through FindBusPathBL. The client first calls load to fill BusStopBL.detail,
 * then reads one field at a time with LoadBusStopDetailType. AddNewConnection validates the two
 * endpoints, the length and the point list, then hands a BUSLineDTO to ad_Processings.addLine. The
 * route coordinate methods return the X and Y lists held by BusRouteBL.
 */
using System;
using System.Collections.Generic;
using BusMapProject.BUS.BusinessLogic;
using BusMapProject.BUS.DataTransferObject;

namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class WC_CreateBusStopConnectionUI : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string result = "";
            Ajax.Utility.RegisterTypeForAjax(typeof(BusMapProject.BUS.GUI.AdminPackage.WC_CreateBusStopConnectionUI));

            // Runs on every load of the control. The text returned through result is not used.
            FindBusPathBL.LoadAllBusStopBL(ref result);
        }

        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public void load(string n)
        {
            // Fills BusStopBL.detail, which LoadBusStopDetailType reads. load must therefore be
            // called first.
            BusStopBL.loadBusStopDetail(n);
        }

        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string LoadBusStopDetailType(int type)
        {
            BusStopDTO busstop1 = BusStopBL.detail;

            // Codes 1 to 5 select ID, name, X, Y and status; for example, type 3 returns X as
            // text. Any other code returns "".
            if (type == 1)
            {
                return busstop1.BusStopID;
            }
            if (type == 2)
            {
                return busstop1.BusStopName;
            }
            if (type == 3)
            {
                return busstop1.BusStopCoorX.ToString();
            }
            if (type == 4)
            {
                return busstop1.BusStopCoorY.ToString();
            }
            if (type == 5)
            {
                return busstop1.BusStopStatus.ToString();
            }
            return "";
        }

        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string AddNewConnection(string bs1,string bs2,string leng, string coord)
        {
            if (!login.CheckAuthorize()) throw new UnauthorizedAccessException();
            // A link from a stop to itself, an empty point list or an empty length returns "Fail"
            // without touching the data.
            if (bs1.Equals(bs2) || coord.Length == 0 || leng.Length == 0)
            {
                return "Fail";
            }
            else
            {
                try
                {
                    // This parse only checks that the length is a number; a non-number returns
                    // "Fail". The value is parsed again when the line is built.
                    double.Parse(leng); 
                }
                catch (FormatException)
                {
                    return "Fail";
                }
                string[] a = coord.Split(':');
                List<string> lst = new List<string>();
                foreach (string temp in a)
                {
                    lst.Add(temp);
                }
                List<string> xlst = new List<string>();
                List<string> ylst = new List<string>();
                // The loop starts at 1, so the text before the first ':' is skipped. "A:1,2:3,4"
                // gives the points (1,2) and (3,4). Each later part must contain a comma, or
                // indexing b[1] throws.
                for (int i = 1; i < lst.Count; i++)
                {
                    string[] b = lst[i].Split(',');
                    xlst.Add(b[0]);
                    ylst.Add(b[1]);
                }

                cPoint tmpList = new cPoint();

                int j = 0;
                foreach (string t in xlst)
                {
                    // j walks xlst and ylst together, so each point is built from the X and Y at
                    // the same position.
                    tmpList.addPoint(float.Parse(xlst[j]), float.Parse( ylst[j]));
                    j++;
                }

                BUSLineDTO l = new BUSLineDTO(bs1, bs2, double.Parse(leng), tmpList);

                return ad_Processings.addLine(l);
            }
        }

        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public System.Array loadBusRoute_CoorX()
        {
            // Returns a snapshot array of BusRouteBL.arrPointList_CoorX. loadBusRoute_CoorY below
            // does the same for the Y list.
            return BusRouteBL.arrPointList_CoorX.ToArray();
        }

        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public System.Array loadBusRoute_CoorY()
        {
            return BusRouteBL.arrPointList_CoorY.ToArray();
        }

    }
}
