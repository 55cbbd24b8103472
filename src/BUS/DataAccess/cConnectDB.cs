/*
 * Supplies the connection string for ResultDA's database calls. GetConnect returns
 * config.ConnectionString, which is read once from the BusMap connection string entry in the app
 * configuration when config is first used.
 */
using System.Data.SqlClient;

namespace BusMapProject.BUS.DataAccess
{
    public class cConnectDB
    {

        public string sServer
        {
            get;
            set;
        }
        public string sDatabase
        {
            get;
            set;
        }
        public string sUserName
        {
            get;
            set;
        }
        public string sPassword
        {
            get;
            set;
        }


        public cConnectDB()
        {
        }
        public string GetConnect()
        {
            return config.ConnectionString;
        }
    }
}
