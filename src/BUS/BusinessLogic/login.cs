/*
 * Keeps the admin sign-in as a username stored in VisitorState under "login.username". Login
 * compares the given pair with the AdminUser and AdminPassword app settings and stores the name on
 * a match. CheckAuthorize treats any non-empty stored name as signed in, and Logout clears it.
 */
using System;
using System.Configuration;

namespace BusMapProject.BUS.BusinessLogic
{
    class login
    {
       public static string username { get { return VisitorState.Get("login.username", ""); } set { VisitorState.Set("login.username", value); } }
        public static bool CheckAuthorize()
        {
            if (username.Length == 0)
                return false;
            return true;
        }
        public static bool Login(string Username, string pass)
        {
            if (Username.Equals(ConfigurationManager.AppSettings["AdminUser"]) && pass.Equals(ConfigurationManager.AppSettings["AdminPassword"]))
            {
                username = Username;
                return true;
            }
            return false;
        }
        public void Logout()
        {
            username = "";
        }
    }
}
