namespace BusMapProject
{
    public static class config
    {
        public static string ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["BusMap"].ConnectionString;
    }
}
