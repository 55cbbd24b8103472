/*
 * Shows a captured map picture and keeps its related text for later AJAX reads. Page_Load copies
 * DefaultU.ck's value and, when present, the ckduongdi and cktieude values into VisitorState, then
 * writes an img tag pointing at the stored address. The three AJAX getters return those stored
 * values.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.BusinessLogic;
using Ajax;
namespace BusMapProject.BUS.GUI.PCWebPackage
{
    public class WC_CaptureUI : System.Web.UI.UserControl
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl img;
        /// <summary>
        /// Static properties read and written through VisitorState under fixed keys, with "" passed
        /// to Get as the fallback.
        /// </summary>
        static private string sImgAddress { get { return VisitorState.Get("WC_CaptureUI.sImgAddress", ""); } set { VisitorState.Set("WC_CaptureUI.sImgAddress", value); } }
        static private string sDuongdi { get { return VisitorState.Get("WC_CaptureUI.sDuongdi", ""); } set { VisitorState.Set("WC_CaptureUI.sDuongdi", value); } }
        static private string sTieuDe { get { return VisitorState.Get("WC_CaptureUI.sTieuDe", ""); } set { VisitorState.Set("WC_CaptureUI.sTieuDe", value); } }

        protected void Page_Load(object sender, EventArgs e)
        {
            Utility.RegisterTypeForAjax(typeof(WC_CaptureUI));
            sImgAddress = DefaultU.ck.Value;
            // The src is the stored address prefixed with two parent folders, e.g. "maps/a.png"
            // becomes "../../maps/a.png", shown at 640 by 400.
            img.InnerHtml = "<img id='capture' src='../../" + sImgAddress + "' height='400' width='640' />";
            // A null value does not overwrite, so the previously stored route text stays in place;
            // the title below follows the same rule.
            if(DefaultU.ckduongdi.Value!=null)
            sDuongdi = DefaultU.ckduongdi.Value;
            if(DefaultU.cktieude.Value!=null)
            sTieuDe = DefaultU.cktieude.Value;
        }
        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string getImgAddress()
        {
            return sImgAddress;
        }
        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string getDivDuongDi()
        {
            return sDuongdi;
        }
        [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
        public string getDivTieuDe()
        {
            return sTieuDe;
        }
    }
}
