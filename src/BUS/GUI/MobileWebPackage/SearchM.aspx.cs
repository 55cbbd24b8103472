/*
 * Serves the mobile search page's client script through Ajax calls. The load methods run a
 * BusRouteBL query and return nothing. The getter methods then read what that query left in
 * BusRouteBL's static members, so the client must call a load method first. Each getter returns
 * one value from that shared state.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ajax;

using BusMapProject.BUS.BusinessLogic;
using BusMapProject.BUS.DataTransferObject;

namespace BusMapProject.BUS.GUI.MobileWebPackage
{
    public partial class SearchM : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Registers this class with the Ajax library so the page's script can call its
            // AjaxMethod members.
            Utility.RegisterTypeForAjax(typeof(SearchM));
        }

        /// <summary>
        /// Grants the call read and write access to session state.
        /// </summary>
        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public void loadAllBusRoute()
        {
            string strMessageLog = "";
            // The error message is discarded. The names and IDs are read afterwards with the two
            // getters below.
            BusRouteBL.ViewAllBusRouteDetailBL(ref strMessageLog);
        }

        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public Array loadAllBusRoute_RouteName()
        {
            // ToArray copies the names as they stand at call time.
            return BusRouteBL.arrBusRouteName.ToArray();
        }

        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public Array loadAllBusRoute_RouteID()
        {
            return BusRouteBL.arrBusRouteID.ToArray();
        }

        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public void loadBusRouteByRouteID(string strRouteID)
        {
            string strMessageLog = "";
            // Fills BusRouteBL._BusRoute, which each BusRoute_* getter below reads.
            BusRouteBL.ViewBusRouteDetailByIDBL(ref strMessageLog, strRouteID);
        }

        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_TenTuyen()
        {
            // Returns whatever the most recent route load left in _BusRoute.
            return BusRouteBL._BusRoute.TenTuyen;
        }

        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_SoTuyen()
        {
            return BusRouteBL._BusRoute.SoTuyen;
        }

        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_LoaiHinhHoatDong()
        {
            return BusRouteBL._BusRoute.LoaiHinhHoatDong;
        }

        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_CuLy()
        {
            return BusRouteBL._BusRoute.CuLy;
        }

        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_SoChuyen()
        {
            return BusRouteBL._BusRoute.SoChuyen;
        }

        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_ThoiGianChuyen()
        {
            return BusRouteBL._BusRoute.ThoiGianChuyen;
        }

        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_GianCach()
        {
            return BusRouteBL._BusRoute.GianCach;
        }

        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_ThoiGianHoatDong()
        {
            return BusRouteBL._BusRoute.ThoiGianHoatDong;
        }

        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_LoaiXe()
        {
            return BusRouteBL._BusRoute.LoaiXe;
        }

        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_GhiChu()
        {
            return BusRouteBL._BusRoute.GhiChu;
        }

        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_LuotDi()
        {
            return BusRouteBL._BusRoute.LuotDi;
        }

        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_LuotVe()
        {
            // Like the other getters, this is meaningful only after loadBusRouteByRouteID.
            return BusRouteBL._BusRoute.LuotVe;
        }
    }
}
