/*
 * Admin control for viewing and editing the route held in BusRouteBL.routedetail. EditRoute
 * rebuilds a BusRouteDTO from the form, keeping that route's ID, and passes it to
 * BusRouteBL.updateRoute. The loader methods read the route's status and split the point strings
 * from BusRouteBL.loadPointOfRoute into text or x and y lists for the map. EditRoute and
 * LoadStatus read routedetail directly, so it must already hold a route.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusMapProject.BUS.BusinessLogic;
using BusMapProject.BUS.DataTransferObject;
using Ajax;
namespace BusMapProject.BUS.GUI.AdminPackage
{
    public class WC_BusRouteViewDetailUI : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Utility.RegisterTypeForAjax(typeof(WC_BusRouteViewDetailUI));
        }
        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string EditRoute(int sotuyen, string tentuyen, string loaihinh, string culy, string sochuyen, string tgchuyen,string giancach, string thoigianhoatdong, string loaixe, string donvidamnhan, string luotdi, string luotve)
        {
            if (!login.CheckAuthorize()) throw new UnauthorizedAccessException();
            BusRouteDTO bus = new BusRouteDTO();
            // The ID comes from the loaded route, not from the caller, so an edit always targets
            // routedetail's route; sotuyen only sets the route number.
            bus.nRouteID = BusRouteBL.routedetail.nRouteID;
            bus.nRouteTypeID = 1;
            bus.nRoutenumber = sotuyen;
            bus.strLength = culy;
            bus.strName = tentuyen;
            bus.strOperationtype = loaihinh;
            bus.strQuantity = sochuyen;
            bus.strTiming = giancach;
            bus.bStatus = true;
            bus.strVehicle = loaixe;
            bus.strOperationtime = thoigianhoatdong;
            bus.strTurn1 = luotdi;
            bus.strTurn2 = luotve;
            bus.strDelaytime = tgchuyen;
            bus.strNote = donvidamnhan;
            // Same colon-prefixed format as in route creation: ":3:7" gives link IDs 3 and 7, and
            // a non-numeric part makes int.Parse throw.
            String[] tach = luotdi.Split(':');
            for (int i = 1; i < tach.Length; i++)
            {
                BUSLineDTO line = new BUSLineDTO();
                line.LineID = int.Parse(tach[i]);
                bus.line.Add(line);
            }
            if (luotve.Length > 0)
            {
                String[] tch = luotve.Split(':');
                for (int i = 1; i < tch.Length; i++)
                {
                    BUSLineDTO line = new BUSLineDTO();
                    line.LineID = int.Parse(tch[i]);
                    bus.line_t2.Add(line);
                }
            }
            // updateRoute reports success with 0; any other value is shown as an unknown error.
            int result = BusRouteBL.updateRoute(bus);
            if (result == 0)
            {
                return "Đã chỉnh sửa tuyến xe thành công";
            }
            else
            {
                return "Không rõ lỗi";
            }
            
        }

        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string LoadStatus()
        {
            return BusRouteBL.routedetail.bStatus.ToString();
        }

        /// <summary>
        /// Drops the text before the first colon of the turn-1 point string and joins the rest with
        /// colons again, e.g. ":1,2:3,4" becomes "1,2:3,4".
        /// </summary>
        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string LoadMap() //trả về list node đi
        {
            string result = "";
            string s = BusRouteBL.loadPointOfRoute(1);
            String[] tach = s.Split(':');
            for (int i = 1; i < tach.Length; i++)
            {
                result = result + (i > 1 ? ":" : "") + tach[i];
            }
            return result;
        }

        /// <summary>
        /// type 1 reads the turn-1 points and any other value reads the turn-2 points. Each
        /// colon-separated part after the first is split on commas and its first field kept, so
        /// ":1.5,2:3,4" gives ["1.5", "3"] as strings.
        /// </summary>
        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public Array LoadX(int type)
        {
            List<string> x = new List<string>();
            string s;
            if (type == 1)
                s = BusRouteBL.loadPointOfRoute(1);
            else
                s = BusRouteBL.loadPointOfRoute(2);
            String[] tach = s.Split(':');
            for (int i = 1; i < tach.Length; i++)
            {
                String[] tch = tach[i].Split(',');
                x.Add(tch[0]);
            }
            return x.ToArray();
        }

        /// <summary>
        /// Mirror of LoadX that keeps the second comma field instead; a part with no comma makes
        /// tch[1] throw IndexOutOfRangeException.
        /// </summary>
        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public Array LoadY(int type)
        {
            List<string> y = new List<string>();
            string s;
            if (type == 1)
                s = BusRouteBL.loadPointOfRoute(1);
            else
                s = BusRouteBL.loadPointOfRoute(2);
            String[] tach = s.Split(':');
            for (int i = 1; i < tach.Length; i++)
            {
                String[] tch = tach[i].Split(',');
                y.Add(tch[1]);
            }
            return y.ToArray();
        }
    }
}
