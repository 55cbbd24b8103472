/*
 * A user control whose Page_Load is empty, so it adds no load-time server logic.
 */
using System;
using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.BusinessLogic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class WC_BusStopSearchUI : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

       
    }
}
