/*
 * Code-behind for a mobile results page whose public methods are exposed to browser script through
 * Ajax.NET, registered in Page_Load. LoadBusStopByBS_Begin_End and LoadBusPathByBusStop run a
 * search in FindBusPathBL. The remaining methods return whatever FindBusPathBL's lists and
 * counters hold at the moment of the call, so their output reflects the state left by earlier
 * calls. Methods marked ReadWrite get read and write access to session state while they run.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ajax;

using BusMapProject.BUS.BusinessLogic;

namespace BusMapProject.BUS.GUI.MobileWebPackage
{
    public partial class ResultM : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Utility.RegisterTypeForAjax(typeof(ResultM));
        }

        /// <summary>
        /// Each loader copies one FindBusPathBL list with ToArray, so script receives a snapshot
        /// rather than the live list.
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array LoadBusStopByBS_Begin_End_RouteList()
        {

            return FindBusPathBL.arrBusStopByRouteList.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array LoadBusStopByBS_Begin_End_CoorY()
        {

            return FindBusPathBL.arrBusStopByRouteCoorY.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array LoadBusStopByBS_Begin_End_CoorX()
        {

            return FindBusPathBL.arrBusStopByRouteCoorX.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public int LoadBusStopByBS_Begin_End_Index()
        {

            return FindBusPathBL.iBusStopByRouteIndex;
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array LoadBusStopByBS_Begin_End_Name()
        {

            return FindBusPathBL.arrBusStopByRouteName.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array LoadBusStopByBS_Begin_End_ID()
        {

            return FindBusPathBL.arrBusStopByRouteID.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array LoadBusStopByBS_Begin_End_Number()
        {

            return FindBusPathBL.arrBusStopByRouteNumber.ToArray();
        }

        /// <summary>
        /// strType "2" calls ViewDetailAtLeastRouteBL, "1" calls ViewDetailAtLeastBSBL, and any
        /// other value calls ViewDetailShortestPathBL. The reply is
        /// FindBusPathBL.strThongTinDuongDi, read after the call; the message log filled by the
        /// call is not returned.
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string LoadBusStopByBS_Begin_End(string strType, string strBS_Begin, string strBS_End)
        {
            string strMessageLog = "";
            if (strType == "2")
            {
                FindBusPathBL.ViewDetailAtLeastRouteBL(ref strMessageLog, strBS_Begin, strBS_End);
            }
            else if (strType == "1")
            {
                FindBusPathBL.ViewDetailAtLeastBSBL(ref strMessageLog, strBS_Begin, strBS_End);
            }
            else
            {
                FindBusPathBL.ViewDetailShortestPathBL(ref strMessageLog, strBS_Begin, strBS_End);
            }

            return FindBusPathBL.strThongTinDuongDi;
        }

    

        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array LoadBusStopDetailByName(string strBS)
        {

            string strMessageLog = "";
            return FindBusPathBL.ViewBusStopDetailByNameBL(ref strMessageLog, strBS).ToArray();
        }


        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array loadPoint_CoorY()
        {

            return FindBusPathBL.arrPointList_CoorY.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array loadPoint_CoorX()
        {

            return FindBusPathBL.arrPointList_CoorX.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array loadPoint_RouteType()
        {

            return FindBusPathBL.arrPointList_RouteType.ToArray();
        }
        /// <summary>
        /// Script gets the point count from the route-type list, not from the coordinate lists.
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public int loadPoint_Index()
        {

            return FindBusPathBL.arrPointList_RouteType.Count;
        }


        /// <summary>
        /// The message log is dropped, so this call gives script no direct result.
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public void LoadBusPathByBusStop(string strType, string strBS_Begin, string strBS_End)
        {

            string strMessageLog = "";
            FindBusPathBL.ViewBusPathByBusStopBL(ref strMessageLog, strType, strBS_Begin, strBS_End);
        }
    }
}
