/*
 * Registers itself for Ajax and exposes UpdateBusStop. That method, after an authorization check,
 * parses an "x,y" coordinate string, builds a BusStopDTO that includes the status, and returns the
 * result of BusStopBL.updateBusStop.
 */
using System;
using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.BusinessLogic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class WC_BusStopViewDetailUI : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            Ajax.Utility.RegisterTypeForAjax(typeof(WC_BusStopViewDetailUI));
        }

        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string UpdateBusStop(string id, string StrName, string coord, int iStatus)
        {
            if (!login.CheckAuthorize()) throw new UnauthorizedAccessException();
           
            // coord "3.5,7" gives x = 3.5 and y = 7. A missing comma or non-numeric text throws
            // before the update is attempted.
            string[] coordinationArray = coord.Split(',');
            float x = float.Parse(coordinationArray[0]);
            float y = float.Parse(coordinationArray[1]);

            BusStopDTO busStopDTO = new BusStopDTO();
            busStopDTO.BusStopID = id;
            busStopDTO.BusStopName = StrName;
            busStopDTO.BusStopCoorX = x;
            busStopDTO.BusStopCoorY = y;
            busStopDTO.BusStopStatus = iStatus;

            string result = BusStopBL.updateBusStop(busStopDTO);
            return result;
            
        }


    }
}
