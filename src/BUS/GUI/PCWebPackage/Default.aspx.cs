/*
 * Backs the public map page: Page_Load registers the class for Ajax and reloads the bus-stop lists
 * through FindBusPathBL. Most Ajax methods either run a search or lookup in FindBusPathBL,
 * BusRouteBL or UserInfoBL, or return lists and values those types hold. The getters compute
 * nothing themselves: each copies a list kept on FindBusPathBL or BusRouteBL into an array. The
 * client therefore gets what the latest search or load left there and has to run that search
 * before reading its getters. TakePicture saves a shared map image under fb-pics-shared and
 * records its path, route text and title in three cookie properties.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusMapProject.BUS.BusinessLogic;
using BusMapProject.BUS.DataAccess;
using System.Net;


namespace BusMapProject.BUS.GUI.PCWebPackage
{
    public partial class DefaultU : System.Web.UI.Page
    {
        //chay truoc page_load
        public static HttpCookie ck { get { return VisitorState.Get("DefaultU.ck", new HttpCookie("imgURL")); } }
        /// <summary>
        /// Like ck, each read goes through VisitorState with its own key and a fresh cookie named
        /// duongdi; TakePicture stores the route text sDuongDi in it.
        /// </summary>
        public static HttpCookie ckduongdi { get { return VisitorState.Get("DefaultU.ckduongdi", new HttpCookie("duongdi")); } }
        /// <summary>
        /// Holds the title sTieuDe from TakePicture under the key DefaultU.cktieude; unlike ck,
        /// TakePicture sets no expiry on this cookie or on ckduongdi.
        /// </summary>
        public static HttpCookie cktieude { get { return VisitorState.Get("DefaultU.cktieude", new HttpCookie("tieude")); } }





        /// <summary>
        /// Receives any error text from LoadAllBusStopBL by reference; it stays on this page
        /// instance and no method here returns it to the client.
        /// </summary>
        private string strBusStopMessageLog = ""; 

        /// <summary>
        /// Reloads the full bus-stop lists on FindBusPathBL each time the page loads; the
        /// loadAllBusStop getters below only read those lists.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Ajax.Utility.RegisterTypeForAjax(typeof(DefaultU));
            FindBusPathBL.LoadAllBusStopBL(ref strBusStopMessageLog);
        }
        /// <summary>
        /// Shares a map snapshot in four steps: it writes a note, checks the URL prefix, downloads
        /// the image to the server and stores its relative path in ck. Example: strFacebookID 123
        /// gives a file named 123, then the ToBinary digits, then .png, saved in fb-pics-shared.
        /// ck.Value becomes fb-pics-shared/ plus that name and expires four hours later.
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public void TakePicture(string strFacebookID,string strURL, string sDuongDi, string sTieuDe)
        {
            // StreamWriter opened this way overwrites the file, so it holds only the latest URL
            // and route text; this step runs before the URL check below.
            try
            {
                using (System.IO.StreamWriter file
        = new System.IO.StreamWriter(@"D:\important.txt"))
                {
                    file.WriteLine(strURL);
                    file.WriteLine(sDuongDi);
                }
            }
            catch (Exception) { } // the note is no part of the sharing: a missing drive or a busy file must not stop it
            
            string pathSave = "fb-pics-shared/";
            // GetFileName keeps only the part after the last path separator, so an ID such as
            // a/123 leaves just 123 plus the ToBinary number and .png.
            string fileName = System.IO.Path.GetFileName(strFacebookID + DateTime.Now.ToBinary() + ".png");
            // Only URLs beginning with config.MapPictureUrl reach the download; any other URL
            // throws ArgumentException naming strURL, and a null URL also fails here, after the
            // note has been written.
            if (!strURL.StartsWith(config.MapPictureUrl)) throw new ArgumentException("Không phải ảnh bản đồ", "strURL");
            
            using (WebClient client = new WebClient())
            {
                // The target is the mapped fb-pics-shared folder plus the file name; if
                // DownloadFile throws, the cookie values below are not touched.
                client.DownloadFile(strURL, Server.MapPath("~/" + pathSave) + fileName);
            }
            // Stores the web-relative path rather than the physical path returned by MapPath.
            ck.Value = pathSave + fileName;
            ck.Expires = DateTime.Now.AddHours(4);
            ckduongdi.Value = sDuongDi;
            cktieude.Value = sTieuDe;
            
        }
        /// <summary>
        /// Passes the Facebook ID to UserInfoBL.saveUserInfoBL and is declared without session
        /// access, unlike most methods here.
        /// </summary>
        [Ajax.AjaxMethod()]
        public void saveUserInfo(string strFacebookID)
        {
            UserInfoBL.saveUserInfoBL(strFacebookID);
        }
        
        /// <summary>
        /// Copies the FindBusPathBL list into an array at call time, so later changes there do not
        /// alter what was already returned; the coordinate, name and ID getters below do the same.
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array loadAllBusStopListRouteByStop()
        {
            return FindBusPathBL.arrAllBusStopRouteList.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array loadAllBusStopCoorX()
        {
            return FindBusPathBL.arrAllBusStopCoorX.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array loadAllBusStopCoorY()
        {
            return FindBusPathBL.arrAllBusStopCoorY.ToArray();
        }
        /// <summary>
        /// Returns iAllBusStopIndex as text, whereas LoadBusStopByBS_Begin_End_Index returns its
        /// value as an Int32.
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string loadAllBusStopIndex()
        {
            return FindBusPathBL.iAllBusStopIndex.ToString();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array loadAllBusStopName()
        {
            return FindBusPathBL.arrAllBusStopName.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array loadAllBusStopID()
        {
            return FindBusPathBL.arrAllBusStopID.ToArray();
        }
        int iType;
        [Ajax.AjaxMethod()]
        public void switchType(int type)
        {
            iType = type;
        }
        /// <summary>
        /// These getters only copy the route-search lists FindBusPathBL holds; they run no search,
        /// so they show the chosen stops only after LoadBusStopByBS_Begin_End has run.
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array LoadBusStopByBS_Begin_End_RouteList()
        {
            return FindBusPathBL.arrBusStopByRouteList.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array LoadBusStopByBS_Begin_End_CoorY()
        {
            return FindBusPathBL.arrBusStopByRouteCoorY.ToArray();
        }

        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array LoadBusStopByBS_Begin_End_CoorX()
        {
            return FindBusPathBL.arrBusStopByRouteCoorX.ToArray();
        }

        /// <summary>
        /// Returns the int field directly rather than the count of a list.
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Int32 LoadBusStopByBS_Begin_End_Index()
        {
            return FindBusPathBL.iBusStopByRouteIndex;
        }



        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array LoadBusStopByBS_Begin_End_Name()
        {
            return FindBusPathBL.arrBusStopByRouteName.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array LoadBusStopByBS_Begin_End_ID()
        {
            return FindBusPathBL.arrBusStopByRouteID.ToArray();
        }

        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array LoadBusStopByBS_Begin_End_Number()
        {
            return FindBusPathBL.arrBusStopByRouteNumber.ToArray();
        }

        /// <summary>
        /// Picks the search by strType: 2 runs ViewDetailAtLeastRouteBL, 1 runs
        /// ViewDetailAtLeastBSBL, and any other value, such as 0 or null, runs
        /// ViewDetailShortestPathBL. The message log is dropped, and the client gets
        /// strThongTinDuongDi as the search left it.
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string LoadBusStopByBS_Begin_End(string strType, string strBS_Begin, string strBS_End)
        {
            string strMessageLog = "";
            if (strType == "2") FindBusPathBL.ViewDetailAtLeastRouteBL(ref strMessageLog, strBS_Begin, strBS_End);
            else if (strType == "1") FindBusPathBL.ViewDetailAtLeastBSBL(ref strMessageLog, strBS_Begin, strBS_End);
            else FindBusPathBL.ViewDetailShortestPathBL(ref strMessageLog, strBS_Begin, strBS_End);
            return FindBusPathBL.strThongTinDuongDi;
        }
        /// <summary>
        /// The lookup's message log is discarded and its returned list is copied to an array for
        /// the client.
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array LoadBusStopDetailByName(string strBS)
        {
            string strMessageLog = "";
            return FindBusPathBL.ViewBusStopDetailByNameBL(ref strMessageLog, strBS).ToArray();
        }

        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array loadPoint_CoorY()
        {
            return FindBusPathBL.arrPointList_CoorY.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array loadPoint_CoorX()
        {
            return FindBusPathBL.arrPointList_CoorX.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array loadPoint_RouteType()
        {
            return FindBusPathBL.arrPointList_RouteType.ToArray();
        }
        /// <summary>
        /// The route-type count serves as the point count for all three loadPoint getters.
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Int32 loadPoint_Index()
        {
            return FindBusPathBL.arrPointList_RouteType.Count;
        }

        /// <summary>
        /// Runs ViewBusPathByBusStopBL and returns nothing; the loadPoint getters above only copy
        /// what FindBusPathBL holds afterwards.
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public void LoadBusPathByBusStop(string strType, string strBS_Begin, string strBS_End)
        {
            string strMessageLog = "";
            FindBusPathBL.ViewBusPathByBusStopBL(ref strMessageLog, strType, strBS_Begin, strBS_End);
        }
        /// <summary>
        /// Runs ViewAllBusRouteDetailBL for its effect on BusRouteBL; route names and IDs are read
        /// through the two getters below.
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public void loadAllBusRoute()
        {
            String strMessageLog = "";
            BusRouteBL.ViewAllBusRouteDetailBL(ref strMessageLog);
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array loadAllBusRoute_RouteName()
        {
            return BusRouteBL.arrBusRouteName.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array loadAllBusRoute_RouteID()
        {
            return BusRouteBL.arrBusRouteID.ToArray();
        }
        /// <summary>
        /// Runs the detail lookup for one route through BusRouteBL; the BusRoute getters below read
        /// fields of BusRouteBL._BusRoute.
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public void loadBusRouteByRouteID(string strRouteID)
        {
            string strMessageLog = "";
            BusRouteBL.ViewBusRouteDetailByIDBL(ref strMessageLog, strRouteID);
        }

        /*-bus route-*/
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_TenTuyen()
        {
            // Each BusRoute getter returns one string field of BusRouteBL._BusRoute as it stands
            // at call time, querying nothing itself.
            return BusRouteBL._BusRoute.TenTuyen;
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_SoTuyen()
        {
            return BusRouteBL._BusRoute.SoTuyen;
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_LoaiHinhHoatDong()
        {
            return BusRouteBL._BusRoute.LoaiHinhHoatDong;
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_CuLy()
        {
            return BusRouteBL._BusRoute.CuLy;
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_SoChuyen()
        {
            return BusRouteBL._BusRoute.SoChuyen;
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_ThoiGianChuyen()
        {
            return BusRouteBL._BusRoute.ThoiGianChuyen;
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_GianCach()
        {
            return BusRouteBL._BusRoute.GianCach;
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_ThoiGianHoatDong()
        {
            return BusRouteBL._BusRoute.ThoiGianHoatDong;
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_LoaiXe()
        {
            return BusRouteBL._BusRoute.LoaiXe;
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_GhiChu()
        {
            return BusRouteBL._BusRoute.GhiChu;
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_LuotDi()
        {
            return BusRouteBL._BusRoute.LuotDi;
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string BusRoute_LuotVe()
        {
            return BusRouteBL._BusRoute.LuotVe;
        }

        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array loadBusRoute_CoorX()
        {
            
            // Reads BusRouteBL's point list, which is separate from the FindBusPathBL list behind
            // loadPoint_CoorX.
            return BusRouteBL.arrPointList_CoorX.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array loadBusRoute_CoorY()
        {
            return BusRouteBL.arrPointList_CoorY.ToArray();
        }

        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string loadBusRoute_ByRouteID(string strRouteID)
        {
            string strMessageLog = "";
            // Returns the string built by ViewBusRouteInLineBL for the route; the message log is
            // discarded.
            return BusRouteBL.ViewBusRouteInLineBL(ref strMessageLog, strRouteID);
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array loadBusStopByRouteID_CoorX()
        {
            return BusRouteBL.arrBusStopByRouteCoorX.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array loadBusStopByRouteID_CoorY()
        {
            return BusRouteBL.arrBusStopByRouteCoorY.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array loadBusStopByRoute_Name()
        {
            return BusRouteBL.arrBusStopByRouteName.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public Array loadBusStopByRoute_ID()
        {
            return BusRouteBL.arrBusStopByRouteID.ToArray();
        }
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string loadBusStop_ByRouteID(string strRouteID)
        {
            string strMessageLog = "";
            // Returns LoadBusStopByRouteIDBL's string for the route; the loadBusStopByRoute
            // getters above copy BusRouteBL's stop lists.
            return BusRouteBL.LoadBusStopByRouteIDBL(ref strMessageLog, strRouteID);
        }
        /// <summary>
        /// Same call as EmailM.SendingMail: the arguments go unchanged to UserInfoBL.Send_Mail and
        /// its Boolean comes back.
        /// </summary>
        [Ajax.AjaxMethod()]
        public Boolean SendingMail(string strSendFrom, string strSendTo, string strSubject, string strContent)
        {
            return UserInfoBL.Send_Mail(strSendFrom, strSendTo, strSubject, strContent);
        }
    }
}
