namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class WC_BusStopCreateUI
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputFile File1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lbThongBao;

        protected global::System.Web.UI.HtmlControls.HtmlButton Button1;
    }
}
