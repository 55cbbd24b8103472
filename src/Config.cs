namespace BusMapProject
{
    public static class config
    {
        /// <summary>
        /// This is read when the class is first used. A missing "BusMap" entry makes that first use
        /// throw TypeInitializationException.
        /// </summary>
        public static string ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["BusMap"].ConnectionString;
        // where the shared map pictures come from: TakePicture fetches no other address
        public static string MapPictureUrl = System.Configuration.ConfigurationManager.AppSettings["MapPictureUrl"];
    }
}
