/*
 * Mobile page code-behind with an empty Page_Load and no other members.
 */
using System;
using Ajax;

namespace BusMapProject.BUS.GUI.MobileWebPackage
{
    public partial class CaptureM : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        
    }
}
