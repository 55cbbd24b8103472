/*
 * Mobile share page code-behind with an empty Page_Load and no members.
 */
using System;
using Ajax;
using BusMapProject.BUS.DataAccess;

namespace BusMapProject.BUS.GUI.MobileWebPackage
{
    public partial class ShareM : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
