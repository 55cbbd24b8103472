/*
 * Code-behind for the mobile start page. Its Ajax.NET methods return FindBusPathBL's all-stop
 * lists, run searches and return their results, save a user by Facebook ID, send mail, and store a
 * map picture. Page_Load registers the type for Ajax and calls LoadAllBusStopBL each time the page
 * loads. The search and point methods mirror those on ResultM and read the same FindBusPathBL
 * state. The three cookies come from PCWebPackage.DefaultU's properties.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusMapProject.BUS.BusinessLogic;

namespace BusMapProject.BUS.GUI.MobileWebPackage
{
    public partial class DefaultM : System.Web.UI.Page
    {
        /// <summary>
        /// Log passed by ref to LoadAllBusStopBL in Page_Load.
        /// </summary>
        private string strBusStopMessageLog = "";
        private   Int32 iType= 0;
        protected void Page_Load(object sender, EventArgs e)
        {

            Ajax.Utility.RegisterTypeForAjax(typeof(DefaultM));
            FindBusPathBL.LoadAllBusStopBL(ref strBusStopMessageLog);
        }

        /// <summary>
        /// These return DefaultU's cookie objects, so a value set here changes the same cookie that
        /// DefaultU exposes.
        /// </summary>
        public static HttpCookie ck { get { return PCWebPackage.DefaultU.ck; } }
        public static HttpCookie ckduongdi { get { return PCWebPackage.DefaultU.ckduongdi; } }
        public static HttpCookie cktieude { get { return PCWebPackage.DefaultU.cktieude; } }
        /// <summary>
        /// Plain AjaxMethod, unlike the ReadWrite ones, so the call runs without session state;
        /// SendingMail is registered the same way.
        /// </summary>
        [Ajax.AjaxMethod()]
        public void saveUserInfo(string strFacebookID)
        {
            UserInfoBL.saveUserInfoBL(strFacebookID);
        }

        /// <summary>
        /// The file name joins the Facebook ID with the current time as DateTime.ToBinary, and
        /// Path.GetFileName keeps only the part after the last directory separator. Only URLs
        /// starting with config.MapPictureUrl are fetched; any other URL raises ArgumentException
        /// before anything is downloaded. The image is saved under ~/fb-pics-shared/, and if the
        /// download throws, no cookie is changed.
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public void TakePicture(string strFacebookID, string strURL, string sDuongDi, string sTieuDe)
        {
            string strLocalDirectory = "fb-pics-shared/";
            string strLocalFileName = System.IO.Path.GetFileName(strFacebookID + DateTime.Now.ToBinary() + ".png");
            if (!strURL.StartsWith(config.MapPictureUrl)) throw new ArgumentException("Không phải ảnh bản đồ", "strURL");
            using (System.Net.WebClient wc = new System.Net.WebClient())
            {
                wc.DownloadFile(strURL, Server.MapPath("~/" + strLocalDirectory) + strLocalFileName);
            }

            // ck stores the relative path of the saved file for four hours, while ckduongdi and
            // cktieude get the route text and title with no expiry set here.
            ck.Value = strLocalDirectory + strLocalFileName;
            ck.Expires = DateTime.Now.AddHours(4);

            ckduongdi.Value = sDuongDi;
            cktieude.Value = sTieuDe;
        }

        /// <summary>
        /// The all-stop loaders return ToArray copies of FindBusPathBL's lists as they stand when
        /// called.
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
        /// Returns iAllBusStopIndex as a string, unlike the int-returning index loaders below.
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public String loadAllBusStopIndex()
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

        [Ajax.AjaxMethod()]
        public void switchType(int type)
        {
            
            iType = type;
        }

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
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public int LoadBusStopByBS_Begin_End_Index()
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
        /// Same dispatch as on ResultM: "2" calls ViewDetailAtLeastRouteBL, "1" calls
        /// ViewDetailAtLeastBSBL, and other values call ViewDetailShortestPathBL. The text is read
        /// back from strThongTinDuongDi after the call.
        /// </summary>
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public string LoadBusStopByBS_Begin_End(string strType, string strBS_Begin, string strBS_End)
        {
            string strMessageLog = "";
            if (strType == "2")
            {
                FindBusPathBL.ViewDetailAtLeastRouteBL(ref strMessageLog, strBS_Begin, strBS_End);
            }
            else if (strType == "1")
            {
                FindBusPathBL.ViewDetailAtLeastBSBL(ref strMessageLog, strBS_Begin, strBS_End);
            }
            else
            {
                FindBusPathBL.ViewDetailShortestPathBL(ref strMessageLog, strBS_Begin, strBS_End);
            }

            return FindBusPathBL.strThongTinDuongDi;
        }

      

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
        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public int loadPoint_Index()
        {

            return FindBusPathBL.arrPointList_RouteType.Count;
        }


        [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
        public void LoadBusPathByBusStop(string strType, string strBS_Begin, string strBS_End)
        {

            string strMessageLog = "";
            FindBusPathBL.ViewBusPathByBusStopBL(ref strMessageLog, strType, strBS_Begin, strBS_End);
        }

        /// <summary>
        /// Returns the boolean that UserInfoBL.Send_Mail reports, unchanged.
        /// </summary>
        [Ajax.AjaxMethod()]
        public Boolean SendingMail(string strSendFrom, string strSendTo, string strSubject, string strContent)
        {

            return UserInfoBL.Send_Mail(strSendFrom, strSendTo, strSubject, strContent);
        }
    

    }

}
