/*
 * Carries one bus route between the admin screens and the logic layer. Route details sit in
 * auto-properties and in a second set of Vietnamese-named properties over private fields. The
 * route's links are kept as two ordered BUSLineDTO lists: line for the outbound turn and line_t2
 * for the return. The addLine methods copy matching entries from a master list into these lists,
 * and printLength and printNodeinRoute summarise line only.
 */
using System.Collections.Generic;
namespace BusMapProject.BUS.DataTransferObject
{
    public class BusRouteDTO
    {
        private string strSoTuyen;
        private string strTenTuyen;
        private string strLoaiHinhHoatDong;
        private string strCuLy;
        private string strSoChuyen;
        private string strThoiGianChuyen;
        private string strGianCach;
        private string strThoiGianHoatDong;
        private string strLoaiXe;
        private string strGhiChu;
        private string strLuotDi;
        private string strLuotVe;
        public int nRouteID { get; set; }
        public int nRouteTypeID { get; set; }
        public string strName { get; set; }
        public string strLength { get; set; }
        public bool bStatus { get; set; }
        public string strTiming { get; set; }
        public string strVehicle { get; set; }
        public string strOperationtime { get; set; }
        public int nRoutenumber { get; set; }
        public string strDelaytime { get; set; }
        public string strNote { get; set; }
        public string strOperationtype { get; set; }
        public string strQuantity { get; set; }
        public string strTurn1 { get; set; }
        public string strTurn2 { get; set; }
        /// <summary>
        /// Outbound links in travel order; printNodeinRoute depends on this order to build its path
        /// text.
        /// </summary>
        public List<BUSLineDTO> line = new List<BUSLineDTO>();
        public List<BUSLineDTO> line_t2 = new List<BUSLineDTO>(); //luot ve
        public BusRouteDTO()
        {
        }
        public BusRouteDTO(int ID)
        {
            this.nRouteID = ID;
        }
        public BusRouteDTO(int id, string name)
        {
            this.nRouteID = id;
            this.strName = name;
           
        }


        /// <summary>
        /// Copies both lists element by element, so later adds or removes on the caller's lists do
        /// not change this route, though the BUSLineDTO objects themselves are shared.
        /// </summary>
        public BusRouteDTO(List<BUSLineDTO> linein1,List<BUSLineDTO> linein2)
        {
            foreach (BUSLineDTO L in linein1)
            {
                line.Add(L);
            }
            foreach (BUSLineDTO R in linein2)
            {
                line_t2.Add(R);
            }
        }
        /// <summary>
        /// Appends to line every entry of listline whose LineID equals LineID, after calling
        /// addRoute(routein) on it. The added object is the one held by listline, not a copy. No
        /// match adds nothing, and duplicate IDs add each match.
        /// </summary>
        public void addLine(int LineID, int routein, List<BUSLineDTO> listline)
        {
            foreach (BUSLineDTO L in listline)
            {
                if (LineID == L.LineID)
                {
                    L.addRoute(routein);
                    this.line.Add(L);
                }
            }
        }
           /// <summary>
           /// Same as addLine but fills line_t2, the return-turn list.
           /// </summary>
           public void addLine2(int LineID, int routein, List<BUSLineDTO> listline)
        {
            foreach (BUSLineDTO L in listline)
            {
                if (LineID == L.LineID)
                {
                    L.addRoute(routein);
                    this.line_t2.Add(L);
                }
            }
        }
        /// <summary>
        /// Sums nLength over line only; line_t2 is not counted. For example, lengths 1.5 and 2 give
        /// "Length = 3.5". A total of exactly 0, which includes an empty list, returns the fixed
        /// no-stops text instead.
        /// </summary>
        public string printLength()
        {
            string result = "";
            double dis = 0;
            foreach (BUSLineDTO l in this.line)
            {
                dis = dis + l.nLength;
            }
            result = "Length = " + dis.ToString();
            if (dis == 0)
            {
                return "tuyen khong co tram xe";
            }
            return result;
        }
        /// <summary>
        /// Every link but the last adds its sourceNode and an arrow, and the last adds its
        /// sourceNode and targetNode, so links A-B and B-C give "A-&gt;B-&gt;C". Earlier targets
        /// are never printed, so the text is a true path only when each link starts where the
        /// previous one ended. An empty line gives "".
        /// </summary>
        public string printNodeinRoute()
        {
            string result = "";
            int i = 0;
            foreach (BUSLineDTO l in this.line)
            {
                if (i == this.line.Count - 1)
                {
                    result = result + l.sourceNode.ToString() + "->" + l.targetNode.ToString();
                    break;
                }
                result = result + l.sourceNode.ToString() + "->";
                i++;
            }
            return result;
        }

        /// <summary>
        /// These Vietnamese-named properties use separate storage from the English-named
        /// auto-properties above; setting one set does not update the other.
        /// </summary>
        public string SoTuyen
        {
            get { return strSoTuyen; }

            set { strSoTuyen = value; }
        }
        public string TenTuyen
        {
            get { return strTenTuyen; }
            set { strTenTuyen = value; }
        }
        public string LoaiHinhHoatDong
        {
            get { return strLoaiHinhHoatDong; }
            set { strLoaiHinhHoatDong = value; }
        }
        public string CuLy
        {
            get { return strCuLy; }
            set { strCuLy = value; }
        }
        public string SoChuyen
        {
            get { return strSoChuyen; }
            set { strSoChuyen = value; }
        }
        public string ThoiGianChuyen
        {
            get { return strThoiGianChuyen; }
            set { strThoiGianChuyen = value; }
        }
        public string GianCach
        {
            get { return strGianCach; }
            set { strGianCach = value; }
        }
        public string ThoiGianHoatDong
        {
            get { return strThoiGianHoatDong; }
            set { strThoiGianHoatDong = value; }
        }
        public string LoaiXe
        {
            get { return strLoaiXe; }
            set { strLoaiXe = value; }
        }
        public string GhiChu
        {
            get { return strGhiChu; }
            set { strGhiChu = value; }
        }
        public string LuotDi
        {
            get { return strLuotDi; }
            set { strLuotDi = value; }
        }
        public string LuotVe
        {
            get { return strLuotVe; }
            set { strLuotVe = value; }
        }
    }
}
