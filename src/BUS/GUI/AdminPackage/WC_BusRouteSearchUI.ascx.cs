/*
 * User control code-behind whose Page_Load is empty; it holds no server-side logic.
 */
using System;

namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class WC_BusRouteSearchUI : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
