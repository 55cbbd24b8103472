using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using BusMapProject.BUS.DataTransferObject;
using Ajax;
namespace BusMapProject.BUS.GUI.PCWebPackage
{
    public class WC_CaptureUI : System.Web.UI.UserControl
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl img;
        static private string sValue = "";
        static private string sDuongdi = "";
        static private string sTieuDe = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            Utility.RegisterTypeForAjax(typeof(WC_CaptureUI));
            sValue = DefaultU.ck.Value;
            img.InnerHtml = "<img id='capture' src='../../" + sValue + "' height='400' width='640' />";
            if(DefaultU.ckduongdi.Value!=null)
            sDuongdi = DefaultU.ckduongdi.Value;
            if(DefaultU.cktieude.Value!=null)
            sTieuDe = DefaultU.cktieude.Value;
        }
        [AjaxMethod()]
        public string getImgAddress()
        {
            return sValue;
        }
        [AjaxMethod()]
        public string getDivDuongDi()
        {
            return sDuongdi;
        }
        [AjaxMethod()]
        public string getDivTieuDe()
        {
            return sTieuDe;
        }
    }
}
