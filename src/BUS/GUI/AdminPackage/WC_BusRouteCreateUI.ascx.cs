/*
 * Admin control for building a new route on the map through AJAX methods. They serve stop IDs and
 * coordinates from BusStopBL.bslist and look up pairs of stops in the cached BusRouteBL.linelist.
 * addRoute checks sign-in, turns the colon-separated link ID strings into BUSLineDTO entries and
 * passes the finished route to BusRouteBL.addRoute.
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
using BusMapProject.BUS.DataAccess;
namespace BusMapProject.BUS.GUI.AdminPackage
{
    public class WC_BusRouteCreateUI : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Utility.RegisterTypeForAjax(typeof(WC_BusRouteCreateUI));
        }
        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string addRoute( string sotuyen, string tentuyen, string loaihinh, string culy, string sochuyen, string tgchuyen,string giancach, string thoigianhoatdong, string loaixe, string donvidamnhan ,string luotdi, string luotve)
        {
            // Sign-in is checked before anything is built; without it the AJAX call fails with
            // UnauthorizedAccessException instead of returning text.
            if (!login.CheckAuthorize()) throw new UnauthorizedAccessException();
            BusRouteDTO bus = new BusRouteDTO();

            // The route number must be all ASCII digits before int.Parse below, so an empty or
            // signed value is refused with a message.
            if (!ad_Processings.isNumberic(sotuyen))
            {
                return "Số tuyến xe phải là số";
            }
            // Every route created here gets route type 1 and bStatus true, whatever the form
            // holds.
            bus.nRouteTypeID = 1;
            bus.nRoutenumber = int.Parse(sotuyen);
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
            // luotdi lists link IDs, each preceded by a colon, so ":12:15" splits to "", "12" and
            // "15". Starting at index 1 skips the text before the first colon. int.Parse throws on
            // any part that is not a number, including the empty part "::" produces.
            string[] tach = luotdi.Split(':');
            for (int i = 1; i < tach.Length; i++)
            {
                BUSLineDTO line = new BUSLineDTO();
                line.LineID = int.Parse(tach[i]);
                bus.line.Add(line);
            }
            // The return turn is optional: an empty luotve leaves line_t2 empty, while luotdi is
            // always split.
            if (luotve.Length > 0)
            {
                string[] tch = luotve.Split(':');
                for (int i = 1; i < tch.Length; i++)
                {
                    BUSLineDTO line = new BUSLineDTO();
                    line.LineID = int.Parse(tch[i]);
                    bus.line_t2.Add(line);
                }
            }

            return BusRouteBL.addRoute(bus);
        }

        /// <summary>
        /// Finds the first cached link running from bs1 to bs2 in that direction and returns the
        /// point string DataAccessDA.LoadPointString gives for it; "not match" means no such link
        /// is in linelist.
        /// </summary>
        [AjaxMethod()]
        public string CheckLineS(string bs1, string bs2)
        {
            foreach (BUSLineDTO line in BusRouteBL.linelist)
            {
                if (line.sourceNode.Equals(bs1) && line.targetNode.Equals(bs2))
                {
                    DataAccessDA da = new DataAccessDA();
                    return (da.LoadPointString(line.LineID));
                }
            }
            return "not match";
        }

        /// <summary>
        /// Returns an array copy of BusRouteBL.lx; Ypoint does the same for ly, so the two lists
        /// are fetched by separate calls.
        /// </summary>
        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public Array Xpoint()
        {
            return BusRouteBL.lx.ToArray();
        }
        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public Array Ypoint()
        {
            return BusRouteBL.ly.ToArray();
        }
        /// <summary>
        /// The test is the reverse of CheckLineS: it matches a link whose target is bs1 and whose
        /// source is bs2. On the first match it calls DrawLine for that link and returns its LineID
        /// as text; "donothing" means nothing matched.
        /// </summary>
        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string CheckLine(string bs1, string bs2)
        {
            foreach (BUSLineDTO s in BusRouteBL.linelist)
            {
                if (s.targetNode.Equals(bs1) && s.sourceNode.Equals(bs2))
                { 
                    BusRouteBL.DrawLine(s.LineID);
                    return s.LineID.ToString();
                }
            }
            return "donothing";
        }

        /// <summary>
        /// The three loaders walk the same bslist in the same order, so index i in the ID, X and Y
        /// arrays describes the same stop, provided the list does not change between the calls.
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
    }
}
