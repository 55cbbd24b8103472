namespace BusMapProject.BUS.GUI.MobileWebPackage
{
    public partial class SearchM
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form2;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.ImageButton td;

        protected global::System.Web.UI.WebControls.ImageButton tt_hover;

        protected global::System.Web.UI.WebControls.ImageButton td_hover;

        protected global::System.Web.UI.WebControls.ImageButton tt;
    }
}
