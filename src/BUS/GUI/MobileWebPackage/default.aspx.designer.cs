namespace BusMapProject.BUS.GUI.MobileWebPackage
{
    public partial class DefaultM
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;
    }
}
