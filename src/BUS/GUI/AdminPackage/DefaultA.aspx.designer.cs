namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class DefaultA
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::BusMapProject.BUS.GUI.AdminPackage.WC_UpdateMapUI updatebusmap;
        protected global::BusMapProject.BUS.GUI.AdminPackage.WC_UserLogUI WC_UpdateMapUI1;
        protected global::BusMapProject.BUS.GUI.AdminPackage.WC_BusRouteCreateUI routecreate;
        protected global::BusMapProject.BUS.GUI.AdminPackage.WC_BusRouteViewDetailUI routedetailed;
        protected global::BusMapProject.BUS.GUI.AdminPackage.WC_BusRouteEditUI routedetailed_enable;
        protected global::BusMapProject.BUS.GUI.AdminPackage.WC_BusRouteViewListUI routeviewlist;
        protected global::BusMapProject.BUS.GUI.AdminPackage.WC_BusStopCreateUI stopcreate;
        protected global::BusMapProject.BUS.GUI.AdminPackage.WC_BusStopViewDetailUI stopdetailed;
        protected global::BusMapProject.BUS.GUI.AdminPackage.WC_BusStopImportResultUI stopimport;
        protected global::BusMapProject.BUS.GUI.AdminPackage.WC_BusStopEditUI stopdetailed_enable;
        protected global::BusMapProject.BUS.GUI.AdminPackage.WC_CreateBusStopConnectionUI connectioncreate;
        protected global::BusMapProject.BUS.GUI.AdminPackage.WC_BusStopConnectionEditUI connectionedit;
        protected global::BusMapProject.BUS.GUI.AdminPackage.WC_BusRouteSearchUI routesearch;
        protected global::BusMapProject.BUS.GUI.AdminPackage.WC_BusStopSearchUI stopsearch;
        protected global::BusMapProject.BUS.GUI.AdminPackage.WC_BusStopViewListUI stopviewlist;
    }
}
