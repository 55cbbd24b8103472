/*
 * Admin sign-in page. A first GET signs the current user out, and a postback tries the username
 * and password form fields through login.Login. On success it redirects to DefaultA.aspx;
 * otherwise the page is simply shown again.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusMapProject.BUS.BusinessLogic;
using Ajax;
namespace BusMapProject.BUS.GUI.AdminPackage
{
    public class LoginUI : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Utility.RegisterTypeForAjax(typeof(LoginUI));
            if (!IsPostBack) new login().Logout();
            else if (login.Login(Request.Form["username"], Request.Form["password"])) Response.Redirect("DefaultA.aspx");
        }
        [AjaxMethod()]
        public string vv()
        {
            return "12";
        }
    }
}
