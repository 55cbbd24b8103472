/*
 * Holds one bus stop's ID, name, X and Y coordinates and an integer status, each behind a plain
 * get/set property. It can be built three ways: with every field, with only the ID, or empty and
 * then filled through the properties. The empty form is the one the admin AJAX methods use.
 */
namespace BusMapProject.BUS.DataTransferObject
{
	public class BusStopDTO
	{
        public BusStopDTO(string ID, string Name, float x, float y, int stt)
        {
            this.strBusStopID = ID;
            this.strBusStopName = Name;
            this.fBusStopCoorX = x;
            this.fBusStopCoorY = y;
            this.iBusStopStatus = stt;
        }

      

        /// <summary>
        /// Sets only the ID. The name stays null and the coordinates and status stay 0 until the
        /// properties are set.
        /// </summary>
        public BusStopDTO(string nodein) {
            this.strBusStopID = nodein;
        }

        /// <summary>
        /// Has the same effect as assigning BusStopID.
        /// </summary>
        public void setnode(string nodein) {
            this.strBusStopID = nodein;
        }

        private string strBusStopID;
        private string strBusStopName;
        private float fBusStopCoorX;
        private float fBusStopCoorY;
        private int iBusStopStatus;

        public string BusStopID
        {
            get { return strBusStopID; }
            set { strBusStopID = value; }
        }

        public string BusStopName
        {
            get { return strBusStopName; }
            set { strBusStopName = value; }
        }

        public float BusStopCoorX
        {
            get { return fBusStopCoorX; }
            set { fBusStopCoorX = value; }
        }

        public float BusStopCoorY
        {
            get { return fBusStopCoorY; }
            set { fBusStopCoorY = value; }
        }

        public int BusStopStatus
        {
            get { return iBusStopStatus; }
            set { iBusStopStatus = value; }
        }

        
    
        /// <summary>
        /// Leaves every field at its default: null strings and 0 for the numbers. Callers fill it
        /// through the properties.
        /// </summary>
        public BusStopDTO()
        {
        }
    }
}
