namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class WC_BusStopImportResultUI
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Label1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl table;

        protected global::System.Web.UI.WebControls.Label lb1;
    }
}
