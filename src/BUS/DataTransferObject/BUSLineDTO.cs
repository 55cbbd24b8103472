/*
 * Describes one edge between two named nodes with a length, an optional cPoint path, and a list of
 * route numbers kept without duplicates. Each constructor sets only some fields and leaves the
 * rest at their defaults: null strings, zero numbers and no point.
 */
using System.Collections.Generic;

namespace BusMapProject.BUS.DataTransferObject
{
    public class BUSLineDTO
    {
        public int LineID;

        public string sourceNode;
        public string targetNode;

        public double nLength;
        public int nLong;
        public cPoint point { get; set; }

        public List<int> nRoute = new List<int>();
        public BUSLineDTO(int nID, string source, string target, double nL)
        {
            sourceNode = source;
            targetNode = target;
            nLength = nL;
            LineID = nID;
            
        }
        public BUSLineDTO(string source, string target, double nL, cPoint pon)
        {
            sourceNode = source;
            targetNode = target;
            nLength = nL;
            point = pon;

        }
        public BUSLineDTO()
        {
        }
        public BUSLineDTO(int nID)
        {
            LineID = nID;
        }
        public BUSLineDTO(int nID, string source)
        {
            sourceNode = source;
            LineID = nID;
        }

        /// <summary>
        /// Linear scan of the list, so a repeated number is ignored and first-seen order is kept:
        /// adding 5, 3, 5 leaves [5, 3].
        /// </summary>
        public void addRoute(int route)
        {
            bool trung = false;
            foreach (int r in nRoute)
            {
                if (route == r)
                {
                    trung = true;
                    break;
                }
                    
            }
            if (!trung)
            {
                nRoute.Add(route);
            }
        }
        /// <summary>
        /// Joins the numbers with no separator, so [12, 3] and [1, 23] both print 123; an empty
        /// list gives an empty string.
        /// </summary>
        public string printR()
        {
            string str = "";
            foreach (int r in nRoute)
            {
                str += r.ToString();
            }
            return str;
        }
    }
}
