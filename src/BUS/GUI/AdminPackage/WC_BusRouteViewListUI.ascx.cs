/*
 * Route-list control: Page_Load registers it for Ajax. UpdateBusRouteStatus passes a route ID and
 * a status to BusRouteBL.changeStatus once login.CheckAuthorize() succeeds. load runs
 * BusRouteBL.loadDetailRoute for a route and returns nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusMapProject.BUS.DataAccess;
using BusMapProject.BUS.BusinessLogic;


namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class WC_BusRouteViewListUI : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Ajax.Utility.RegisterTypeForAjax(typeof(WC_BusRouteViewListUI));
        }

        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public void UpdateBusRouteStatus(int id, int iStatus)
        {
            // A failed check throws before changeStatus is reached, so the route status stays as
            // it was.
            if (!login.CheckAuthorize()) throw new UnauthorizedAccessException();
            BusRouteBL.changeStatus(id, iStatus);
        }

        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public void load(int n)
        {
            BusRouteBL.loadDetailRoute(n);
        }
    }
}
