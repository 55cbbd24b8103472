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
            Utility.RegisterTypeForAjax(typeof(SearchM));
        }

        [AjaxMethod]
        public void loadAllBusRoute()
        {
            string strMessageLog = "";
            BusRouteBL.ViewAllBusRouteDetailBL(ref strMessageLog);
        }

        [AjaxMethod]
        public Array loadAllBusRoute_RouteName()
        {
            return BusRouteBL.arrBusRouteName.ToArray();
        }

        [AjaxMethod]
        public Array loadAllBusRoute_RouteID()
        {
            return BusRouteBL.arrBusRouteID.ToArray();
        }

        [AjaxMethod]
        public void loadBusRouteByRouteID(string strRouteID)
        {
            string strMessageLog = "";
            BusRouteBL.ViewBusRouteDetailByIDBL(ref strMessageLog, strRouteID);
        }

        [AjaxMethod]
        public string BusRoute_TenTuyen()
        {
            return BusRouteBL._BusRoute.TenTuyen;
        }

        [AjaxMethod]
        public string BusRoute_SoTuyen()
        {
            return BusRouteBL._BusRoute.SoTuyen;
        }

        [AjaxMethod]
        public string BusRoute_LoaiHinhHoatDong()
        {
            return BusRouteBL._BusRoute.LoaiHinhHoatDong;
        }

        [AjaxMethod]
        public string BusRoute_CuLy()
        {
            return BusRouteBL._BusRoute.CuLy;
        }

        [AjaxMethod]
        public string BusRoute_SoChuyen()
        {
            return BusRouteBL._BusRoute.SoChuyen;
        }

        [AjaxMethod]
        public string BusRoute_ThoiGianChuyen()
        {
            return BusRouteBL._BusRoute.ThoiGianChuyen;
        }

        [AjaxMethod]
        public string BusRoute_GianCach()
        {
            return BusRouteBL._BusRoute.GianCach;
        }

        [AjaxMethod]
        public string BusRoute_ThoiGianHoatDong()
        {
            return BusRouteBL._BusRoute.ThoiGianHoatDong;
        }

        [AjaxMethod]
        public string BusRoute_LoaiXe()
        {
            return BusRouteBL._BusRoute.LoaiXe;
        }

        [AjaxMethod]
        public string BusRoute_GhiChu()
        {
            return BusRouteBL._BusRoute.GhiChu;
        }

        [AjaxMethod]
        public string BusRoute_LuotDi()
        {
            return BusRouteBL._BusRoute.LuotDi;
        }

        [AjaxMethod]
        public string BusRoute_LuotVe()
        {
            return BusRouteBL._BusRoute.LuotVe;
        }
    }
}
