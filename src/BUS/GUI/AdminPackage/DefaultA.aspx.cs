/*
 * Admin page code-behind: Page_Load sends a visitor who fails login.CheckAuthorize() to
 * LoginUI.aspx, and otherwise registers the class for Ajax. The Ajax methods fall into three
 * groups. Stop and route listing and search return the string built by BusStopBL or BusRouteBL.
 * Virtual-route getters copy lists kept on UpdateMapBL into arrays. Delete, Calculate and
 * GetDistanceAndTimeTravel recheck authorization, throw UnauthorizedAccessException if it fails,
 * and only then change data through DataAccessDA or UpdateMapBL.
 */
using System;
using System.Linq;
using Ajax;

namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class DefaultA : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect(string) ends the response, so for an unauthorized visitor the Ajax
            // registration below never runs.
            if (!BusMapProject.BUS.BusinessLogic.login.CheckAuthorize()) Response.Redirect("LoginUI.aspx");
            Ajax.Utility.RegisterTypeForAjax(typeof(DefaultA));
        }
        
        [Ajax.AjaxMethod()]
        public string loadbslist()
        {
            return BusMapProject.BUS.BusinessLogic.BusStopBL.loadTable();
        }
        [Ajax.AjaxMethod()]
        public string searchbusstop(String s)
        {
            return BusMapProject.BUS.BusinessLogic.BusStopBL.searchByName(s);
        }
        [Ajax.AjaxMethod()]
        public string searchbusroute(String s)
        {
            return BusMapProject.BUS.BusinessLogic.BusRouteBL.searchByName(s);
        }
        [Ajax.AjaxMethod()]
        public void addnewbs(String s)
        {
            return;
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array LoadVirtualRoute_BSBegin()
        {
            // ToArray copies the list at the moment of the call; all six virtual-route getters
            // return such copies of the begin and end stops and their X and Y coordinates.
            return BusMapProject.BUS.BusinessLogic.UpdateMapBL.arrVirtualRoute_BSBegin.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public static Array LoadVirtualRoute_BSEnd()
        {
            return BusMapProject.BUS.BusinessLogic.UpdateMapBL.arrVirtualRoute_BSEnd.ToArray();
        }

        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public static Array LoadVirtualRoute_BSEnd_CoorX()
        {
            return BusMapProject.BUS.BusinessLogic.UpdateMapBL.arrVirtualRoute_BSEnd_CoorX.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public static Array LoadVirtualRoute_BSEnd_CoorY()
        {
            return BusMapProject.BUS.BusinessLogic.UpdateMapBL.arrVirtualRoute_BSEnd_CoorY.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public static Array LoadVirtualRoute_BSBegin_CoorX()
        {
            return BusMapProject.BUS.BusinessLogic.UpdateMapBL.arrVirtualRoute_BSBegin_CoorX.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public static Array LoadVirtualRoute_BSBegin_CoorY()
        {
            return BusMapProject.BUS.BusinessLogic.UpdateMapBL.arrVirtualRoute_BSBegin_CoorY.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public static Int32 LoadVirtualRoute_Index()
        {
            // Reports the count of the begin-stop list only, not of the end-stop or coordinate
            // lists.
            return BusMapProject.BUS.BusinessLogic.UpdateMapBL.arrVirtualRoute_BSBegin.Count;
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public static void Delete()
        {
            // The check runs before DataAccessDA is created, so a failed check throws with the
            // data left unchanged.
            if (!BusMapProject.BUS.BusinessLogic.login.CheckAuthorize()) throw new UnauthorizedAccessException();
            BusMapProject.BUS.DataAccess.DataAccessDA dataAccess = new BusMapProject.BUS.DataAccess.DataAccessDA();
            dataAccess.DELETE_OLD_RESULT();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public static void Calculate()
        {
            if (!BusMapProject.BUS.BusinessLogic.login.CheckAuthorize()) throw new UnauthorizedAccessException();
            // NavigateAll runs for its effect on UpdateMapBL and returns nothing to the client.
            BusMapProject.BUS.BusinessLogic.UpdateMapBL.NavigateAll();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public static void GetDistanceAndTimeTravel(string strDistance,string strTimeTravel)
        {
            if (!BusMapProject.BUS.BusinessLogic.login.CheckAuthorize()) throw new UnauthorizedAccessException();
            // Both strings go to CreateWalkingRouteBL exactly as received, without parsing.
            BusMapProject.BUS.BusinessLogic.UpdateMapBL.CreateWalkingRouteBL(strDistance, strTimeTravel);
        }
    }
}
