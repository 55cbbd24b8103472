/*
 * Admin control that serves bus stop data to the map through AJAX. IDs and coordinates come from
 * BusStopBL.bslist, and status changes go through BusStopBL.changeStatus after a sign-in check.
 * Details take two calls: load passes a stop ID to BusStopBL.loadBusStopDetail, and
 * LoadBusStopDetailType returns one field of whatever BusStopBL.detail holds at that moment.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusMapProject.BUS.BusinessLogic;
using BusMapProject.BUS.DataTransferObject;
using Ajax;
using System.Collections.Generic;
namespace BusMapProject.BUS.GUI.AdminPackage
{
    public class WC_BusStopViewListUI : System.Web.UI.UserControl
    {
        public void Page_Load(object sender, EventArgs e)
        {
            Utility.RegisterTypeForAjax(typeof(WC_BusStopViewListUI));
        }
       [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public void UpdateBusStopStatus(string id, int iStatus)
        {
            // Without a stored sign-in the call fails with UnauthorizedAccessException and the
            // status is left unchanged.
            if (!login.CheckAuthorize()) throw new UnauthorizedAccessException();
            BusStopBL.changeStatus(id, iStatus);
        }
        /// <summary>
        /// The three loaders read bslist in the same order, so the ID, X and Y arrays line up by
        /// index.
        /// </summary>
        [AjaxMethod()]
        public Array loadAllBusStopInfo()
        {
            List<string> listBusStopInfo = new List<string>();

            foreach (BusStopDTO busStopInfo in BusStopBL.bslist)
            {
                listBusStopInfo.Add(busStopInfo.BusStopID);
            }
            return listBusStopInfo.ToArray();
        }

        [AjaxMethod()]
        public Array loadAllBusStopCoorX()
        {
            List<float> arrBusStopCoorX = new List<float>();

            foreach (BusStopDTO busStopInfo in BusStopBL.bslist)
            {
                arrBusStopCoorX.Add(busStopInfo.BusStopCoorX);
            }
            return arrBusStopCoorX.ToArray();
        }

        [AjaxMethod()]
        public Array loadAllBusStopCoorY()
        {
            List<float> arrBusStopCoorY = new List<float>();

            foreach (BusStopDTO busStopInfo in BusStopBL.bslist)
            {
                arrBusStopCoorY.Add(busStopInfo.BusStopCoorY);
            }
            return arrBusStopCoorY.ToArray();
        }
        [AjaxMethod()]
        public string LoadBusStopByBRID(int n)
        {
            return BusStopBL.loadBusStopByBusRouteID(n);
        }
        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public void load(string n)
        {
            BusStopBL.loadBusStopDetail(n);
            
        }
        /// <summary>
        /// Picks a field by number: 1 ID, 2 name, 3 X, 4 Y, 5 status; any other number gives "".
        /// Coordinates are floats turned into text with ToString, so their decimal separator
        /// follows the server's current culture.
        /// </summary>
        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string LoadBusStopDetailType(int type)
        {
            BusStopDTO temp = BusStopBL.detail;
            if (type == 1)
            {
                return temp.BusStopID;
            }
            else if (type == 2)
            {
                return temp.BusStopName;
            }
            else if (type == 3)
            {
                return temp.BusStopCoorX.ToString();
            }
            else if (type == 4)
            {
                return temp.BusStopCoorY.ToString();
            }
            else if (type == 5)
            {
                return temp.BusStopStatus.ToString();
            }
            return "";
        }
    }
}
