/*
 * Holds four string values for a user: user ID, Facebook ID, a date-time and a share time.
 */
namespace BusMapProject.BUS.DataTransferObject
{
    public class UserInfoDTO
    {
        private string strUserID;
        private string strFacebookID;
        private string strDateTime;
        private string strShareTime;

        public string UserID
        {
            get { return strUserID; }
            set { strUserID = value; }
        }

        public string FacebookID
        {
            get { return strFacebookID; }
            set { strFacebookID = value; }
        }

        /// <summary>
        /// Both time values are plain strings, so nothing here parses, validates or formats them.
        /// </summary>
        public string DateTime
        {
            get { return strDateTime; }
            set { strDateTime = value; }
        }

        public string ShareTime
        {
            get { return strShareTime; }
            set { strShareTime = value; }
        }

    }
}
