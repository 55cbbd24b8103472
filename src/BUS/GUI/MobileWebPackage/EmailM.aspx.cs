/*
 * Registers the page for Ajax on each load and exposes SendingMail. SendingMail passes sender,
 * recipient, subject and body unchanged to UserInfoBL.Send_Mail and returns its Boolean result to
 * the client.
 */
using System;
using Ajax;
using BusMapProject.BUS.BusinessLogic;
using System.Web;
using System.Web.Caching;

namespace BusMapProject.BUS.GUI.MobileWebPackage
{
    public partial class EmailM : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Ajax.Utility.RegisterTypeForAjax(typeof(EmailM));
        }

        [Ajax.AjaxMethod()]
        public Boolean SendingMail(string strSendFrom, string strSendTo, string strSubject, string strContent)
        {
            return UserInfoBL.Send_Mail(strSendFrom, strSendTo, strSubject, strContent);
        }
    }
}
