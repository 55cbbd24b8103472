namespace BusMapProject.BUS.GUI.PCWebPackage
{
    public partial class DefaultU
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Panel pn_tabmenutd;
        protected global::System.Web.UI.WebControls.ImageButton td;
        protected global::System.Web.UI.WebControls.Panel pn_tabmenutt_hover;
        protected global::System.Web.UI.WebControls.ImageButton tt_hover;
        protected global::System.Web.UI.WebControls.Panel pn_tabmenutd_hover;
        protected global::System.Web.UI.WebControls.ImageButton td_hover;
        protected global::System.Web.UI.WebControls.Panel pn_tabmenutt;
        protected global::System.Web.UI.WebControls.ImageButton tt;
        protected global::BusMapProject.BUS.GUI.PCWebPackage.WC_CaptureUI tabcapture;
    }
}
