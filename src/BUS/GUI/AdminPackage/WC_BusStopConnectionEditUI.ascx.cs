using System;
using System.Collections.Generic;
using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.BusinessLogic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class WC_BusStopConnectionEditUI : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Ajax.Utility.RegisterTypeForAjax(typeof(WC_BusStopConnectionEditUI));
        }

        /// <summary>
        /// coord is a ':'-separated list whose first segment is skipped and whose later segments
        /// are "x,y". Example: ":10.5,20:11,21" splits into "", "10.5,20" and "11,21", giving
        /// points (10.5,20) and (11,21).
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string EditConnection(string id, string bs1, string bs2, string leng, string coord)
        {
            if (!login.CheckAuthorize()) throw new UnauthorizedAccessException();
            // The same stop at both ends, or an empty length or coordinate string, is rejected
            // before any parsing.
            if (bs1.Equals(bs2) || coord.Length == 0 || leng.Length == 0)
            {
                return "Fail BS1 = BS2";
            }
            else
            {
                try
                {
                    // Parsed only to test the format; only FormatException is caught and turned
                    // into "Fail2".
                    double.Parse(leng);
                }
                catch (FormatException)
                {
                    return "Fail2";
                }
                string[] a = coord.Split(':');
                List<string> lst = new List<string>();
                foreach (string temp in a)
                {
                    lst.Add(temp);
                }
                List<string> xlst = new List<string>();
                List<string> ylst = new List<string>();
                // Starts at 1 to skip the first segment; a segment without a comma throws
                // IndexOutOfRangeException at b[1].
                for (int i = 1; i < lst.Count; i++)
                {
                    string[] b = lst[i].Split(',');
                    xlst.Add(b[0]);
                    ylst.Add(b[1]);
                }

                cPoint tmpList = new cPoint();

                int j = 0;
                // xlst and ylst always have the same count, so j stays in range for both.
                foreach (string t in xlst)
                {
                    tmpList.addPoint(float.Parse(xlst[j]), float.Parse(ylst[j]));
                    j++;
                }

                BUSLineDTO l = new BUSLineDTO(bs1, bs2, double.Parse(leng), tmpList);
                // id must be an integer string, or int.Parse throws.
                l.LineID=int.Parse(id);
                return ad_Processings.updateLine(l);
            }
        }

        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public System.Array LoadX()
        {
            // Parses connectionpoint the same way as EditConnection and returns only the x values;
            // LoadY returns the y values of the same parse.
            string[] a = BusRouteBL.connectionpoint.Split(':');
            List<string> lst = new List<string>();
            foreach (string temp in a)
            {
                lst.Add(temp);
            }
            List<string> xlst = new List<string>();
            List<string> ylst = new List<string>();
            for (int i = 1; i < lst.Count; i++)
            {
                string[] b = lst[i].Split(',');
                xlst.Add(b[0]);
                ylst.Add(b[1]);
            }

            return xlst.ToArray();
        }

        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public System.Array LoadY()
        {
            string[] a = BusRouteBL.connectionpoint.Split(':');
            List<string> lst = new List<string>();
            foreach (string temp in a)
            {
                lst.Add(temp);
            }
            List<string> xlst = new List<string>();
            List<string> ylst = new List<string>();
            for (int i = 1; i < lst.Count; i++)
            {
                string[] b = lst[i].Split(',');
                xlst.Add(b[0]);
                ylst.Add(b[1]);
            }

            return ylst.ToArray();
        }

        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string LoadCoor(int t)
        {
            // 1 and 2 give x and y of bst1, 3 gives x of bst2, and any other value, including 0 or
            // a negative one, gives y of bst2.
            if (t == 1)
            {
                return BusRouteBL.bst1.BusStopCoorX.ToString();
            }
            if (t == 2)
            {
                return BusRouteBL.bst1.BusStopCoorY.ToString();
            }
            else if (t == 3)
            {
                return BusRouteBL.bst2.BusStopCoorX.ToString();
            }
            else
            {
                return BusRouteBL.bst2.BusStopCoorY.ToString();
            }
        }

        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string LoadLineContent(int id, int t)
        {
            // Runs on every call, whatever t is, before the shared fields are read; t outside 1 to
            // 4 returns an empty string.
            BusRouteBL.setLineContent(id);
            if (t == 1)
            {
                return BusRouteBL.bst1.BusStopID;
            }
            if (t == 2)
            {
                return BusRouteBL.bst2.BusStopID;
            }
            if (t == 3)
            {
                return BusRouteBL.connectionpoint;
            }
            if (t == 4)
            {
                return BusRouteBL.lin.nLength.ToString();
            }
            
                return "";
        }

    }
}
