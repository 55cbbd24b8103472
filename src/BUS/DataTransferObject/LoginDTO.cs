/*
 * Holds a login's user name, password and PC IP as plain get/set properties over private fields,
 * with no checks. Unset values stay null.
 */
namespace BusMapProject.BUS.DataTransferObject
{
    public class LoginDTO
    {
        private string strUsername;
        private string strPassword;
        private string strPCIP;

        public string Username
        {
            set { strUsername = value; }
            get { return strUsername; }
        }

        public string Password
        {
            set { strPassword = value; }
            get { return strPassword; }
        }


        public string PCIP
        {
            set { strPCIP = value; }
            get { return strPCIP; }
        }
    }
}
