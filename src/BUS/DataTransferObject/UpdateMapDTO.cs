/*
 * Holds a stop's X and Y coordinates and a radius as strings, through plain get/set properties
 * that do no validation or conversion.
 */
namespace BusMapProject.BUS.DataTransferObject
{
    public class UpdateMapDTO
    {
        /// <summary>
        /// Backing fields for the three properties; each starts as null.
        /// </summary>
        private string strBusStopCoorX;
        private string strBusStopCoorY;
        private string strRadius;

        public string BusStopCoorX
        {
            get { return strBusStopCoorX; }
            set { strBusStopCoorX = value; }
        }

        public string BusStopCoorY
        {
            get { return strBusStopCoorY; }
            set { strBusStopCoorY = value; }
        }

        public string Radius
        {
            get { return strRadius; }
            set { strRadius = value; }
        }
    }
}
