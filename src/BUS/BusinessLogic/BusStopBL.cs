/*
 * Builds HTML tables of bus stops for the admin pages, and checks new or edited stops before
 * handing them to DataAccessDA. Three builders (by route, all stops, search by name) emit the same
 * five-column table, and each ends with a status link that calls fnChangeBusStopStatus. The static
 * bslist caches every stop for the duplicate checks in addBusStop and updateBusStop, and it is
 * reloaded after each successful insert, status change or update. loadBusStopDetail stores its
 * result in detail rather than returning it, so it must run before a page reads detail.
 */
using System;
using System.Collections.Generic;
using System.Web;
using BusMapProject.BUS.DataAccess;
using BusMapProject.BUS.DataTransferObject;
namespace BusMapProject.BUS.BusinessLogic
{
    public class BusStopBL
    {

        /// <summary>
        /// Filled once, when the class is first used, and shared by every caller of this static
        /// class. It goes stale if stops change in the database by any path other than the three
        /// write methods below, since only they reload it.
        /// </summary>
        public static List<BusStopDTO> bslist = loadBusStopList(); //danh sách bus stop
        /// <summary>
        /// Kept in VisitorState under the fixed key "BusStopBL.detail". Each read builds a new
        /// empty BusStopDTO and passes it to Get as the default.
        /// </summary>
        public static BusStopDTO detail { get { return VisitorState.Get("BusStopBL.detail", new BusStopDTO()); } set { VisitorState.Set("BusStopBL.detail", value); } }

        /// <summary>
        /// Hàm này có chức năng mở thông tin tất cả các trạm theo mã 1 tuyến đường
        /// </summary>
        /// <returns></returns>
        public static string loadBusStopByBusRouteID(int ID)
        {
            // Only this query depends on the route; the rows it returns are rendered in the same
            // format as loadTable and searchByName.
            List<BusStopDTO> busStopListByRouteID = DataAccessDA.loadBusStopByRouteID(ID);
            // Running row number for the STT column. It is incremented before each row is written,
            // so the first row shows 1.
            int No = 0;
            // The header markup is copied in loadTable and searchByName, so a column change has to
            // be made in all three builders.
            string tableData = "\n<table width=450 border=1 align=center class=dstram id=tables>" + "\n";
            tableData += "<tr>" + "\n";
            tableData += "<td width=22></td>" + "\n";
            tableData += "<td width=22><b>STT</b></td>" + "\n";
            tableData += "<td width=32><b>ID</b></td>" + "\n";
            tableData += "<td width=127><b>Tên trạm</b></td>" + "\n";
            tableData += "<td width=50><b>Tình trạng</b></td>" + "\n";
            tableData += "</tr>" + "\n";
            foreach (BusStopDTO busStop in busStopListByRouteID)
            {
                No++;
                
                tableData += "<tr class = enable>" + "\n";  
                // The cell id is the HTML-encoded stop ID, which clickedit receives. The link then
                // opens the stopdetailed view.
                tableData += "<td id =\"" + HttpUtility.HtmlEncode(busStop.BusStopID) + "\" OnClick = clickedit(this.id)" + "><a href=DefaultA.aspx?viewtype=stopdetailed><img src=/Images/1349443233_stock_macro-watch-variable.png width=20px title= Xem chi tiết border=0 /></a></td>" + "\n";
                tableData += "<td style=color:#333>" + No + "</td>" + "\n";
                tableData += "<td style=color:#333>" + HttpUtility.HtmlEncode(busStop.BusStopID) + "</td>" + "\n";
                tableData += "<td style=color:#333>" + HttpUtility.HtmlEncode(busStop.BusStopName) + "</td>" + "\n";
                // Status codes: 1 renders as open, 2 as locked, and any other value (0 included)
                // as deleted.
                if (busStop.BusStopStatus == 1)
                {
                    // Here the anchor id puts the route ID before the stop ID, so route 5 and stop
                    // B12 give status5B12. The two other branches use only status plus the stop
                    // ID. The title always holds just the stop ID.
                    tableData += "<td><a href= '#' id='status" + ID + HttpUtility.HtmlEncode(busStop.BusStopID) + "' onclick='fnChangeBusStopStatus(this.title,this.id)' title='" + HttpUtility.HtmlEncode(busStop.BusStopID) + "'><span style='color:green; font-weight:bold'>Mở </span><img src=/Images/1349458781_tick.png /></a></td>" + "\n";
                }
                else if (busStop.BusStopStatus == 2)
                {
                    tableData += "<td><a href= '#' id='status" + HttpUtility.HtmlEncode(busStop.BusStopID) + "' onclick='fnChangeBusStopStatus(this.title,this.id)' title='" + HttpUtility.HtmlEncode(busStop.BusStopID) + "'><span style='color:red; font-weight:bold'>Khóa </span><img src=/Images/1356525985_lock.png /></a></td>" + "\n";
                }
                else
                {
                    tableData += "<td><a href= '#' id='status" + HttpUtility.HtmlEncode(busStop.BusStopID) + "' onclick='fnChangeBusStopStatus(this.title,this.id)' title='" + HttpUtility.HtmlEncode(busStop.BusStopID) + "'><span style='color:gray; font-weight:bold'>Đã Xóa </span></a></td>" + "\n";
                }
               

                tableData += " </tr>" + "\n";
            }
            // An empty list still yields a complete table that holds only the header row.
            tableData += "</table>" + "\n";
            return tableData;
        }

        /// <summary>
        /// Hàm này có chức năng load all
        /// </summary>
        /// <returns></returns>
        public static string loadTable()
        {
            // Reads the database again through loadBusStopList instead of rendering the cached
            // bslist.
            List<BusStopDTO> listBusStop = loadBusStopList();
            int No = 0;
            string tableData = "\n<table width=450 border=1 align=center class=dstram id=tables>" + "\n";
            tableData += "<tr>" + "\n";
            tableData += "<td width=22></td>" + "\n";
            tableData += "<td width=22><b>STT</b></td>" + "\n";
            tableData += "<td width=32><b>ID</b></td>" + "\n";
            tableData += "<td width=127><b>Tên trạm</b></td>" + "\n";
            tableData += "<td width=50><b>Tình trạng</b></td>" + "\n";
            tableData += "</tr>" + "\n";
            foreach (BusStopDTO busStop in listBusStop)
            {
                No++;
                
                tableData += "<tr class = enable>" + "\n";
                tableData += "<td id =\"" + HttpUtility.HtmlEncode(busStop.BusStopID) + "\" OnClick = clickedit(this.id)" + "><a href=DefaultA.aspx?viewtype=stopdetailed><img src=/Images/1349443233_stock_macro-watch-variable.png width=20px title= Xem chi tiết border=0 /></a></td>" + "\n";
                tableData += "<td style=color:#333>" + No + "</td>" + "\n";
                tableData += "<td style=color:#333>" + HttpUtility.HtmlEncode(busStop.BusStopID) + "</td>" + "\n";
                tableData += "<td style=color:#333>" + HttpUtility.HtmlEncode(busStop.BusStopName) + "</td>" + "\n";
                
                // Same status mapping as in loadBusStopByBusRouteID: 1 open, 2 locked, anything
                // else deleted.
                if (busStop.BusStopStatus == 1)
                {
                    tableData += "<td><a href= '#' id='status" + HttpUtility.HtmlEncode(busStop.BusStopID) + "' onclick='fnChangeBusStopStatus(this.title,this.id)' title='" + HttpUtility.HtmlEncode(busStop.BusStopID) + "'><span style='color:green; font-weight:bold'>Mở </span><img src=/Images/1349458781_tick.png /></a></td>" + "\n";
                }
                else if (busStop.BusStopStatus == 2)
                {
                    tableData += "<td><a href= '#' id='status" + HttpUtility.HtmlEncode(busStop.BusStopID) + "' onclick='fnChangeBusStopStatus(this.title,this.id)' title='" + HttpUtility.HtmlEncode(busStop.BusStopID) + "'><span style='color:red; font-weight:bold'>Khóa </span><img src=/Images/1356525985_lock.png /></a></td>" + "\n";
                }
                else
                {
                    tableData += "<td><a href= '#' id='status" + HttpUtility.HtmlEncode(busStop.BusStopID) + "' onclick='fnChangeBusStopStatus(this.title,this.id)' title='" + HttpUtility.HtmlEncode(busStop.BusStopID) + "'><span style='color:gray; font-weight:bold'>Đã Xóa </span></a></td>" + "\n";
                }


                tableData += " </tr>" + "\n";
            }
            tableData += "</table>" + "\n";
            return tableData;
        }

        /// <summary>
        /// Hàm này có chức năng tìm trạm theo tên thông qua class data access
        /// </summary>
        /// <returns></returns>
        /// 
        public static string searchByName(string strBStopname)
        {
            DataAccessDA dataAccess = new DataAccessDA();
            // Which stops count as a match depends entirely on LoadSearchBustopAsName. This method
            // only numbers the rows and renders them.
            List<BusStopDTO> busStopListByName = dataAccess.LoadSearchBustopAsName(strBStopname);
            int No = 0;
            string tableData = "\n<table width=450 border=1 align=center class=dstram id=tables>" + "\n";
            tableData += "<tr>" + "\n";
            tableData += "<td width=22></td>" + "\n";
            tableData += "<td width=22><b>STT</b></td>" + "\n";
            tableData += "<td width=32><b>ID</b></td>" + "\n";
            tableData += "<td width=127><b>Tên trạm</b></td>" + "\n";
            tableData += "<td width=50><b>Tình trạng</b></td>" + "\n";
            tableData += "</tr>" + "\n";
            foreach (BusStopDTO busStop in busStopListByName)
            {
                No++;

              
                tableData += "<tr class = enable>" + "\n";
                tableData += "<td id =\"" + HttpUtility.HtmlEncode(busStop.BusStopID) + "\" OnClick = clickedit(this.id)" + "><a href=DefaultA.aspx?viewtype=stopdetailed><img src=/Images/1349443233_stock_macro-watch-variable.png width=20px title= Xem chi tiết border=0 /></a></td>" + "\n";
                tableData += "<td style=color:#333>" + No + "</td>" + "\n";
                tableData += "<td style=color:#333>" + HttpUtility.HtmlEncode(busStop.BusStopID) + "</td>" + "\n";
                tableData += "<td style=color:#333>" + HttpUtility.HtmlEncode(busStop.BusStopName) + "</td>" + "\n";
                if (busStop.BusStopStatus == 1)
                {
                    tableData += "<td><a href= '#' id='status" + HttpUtility.HtmlEncode(busStop.BusStopID) + "' onclick='fnChangeBusStopStatus(this.title,this.id)' title='" + HttpUtility.HtmlEncode(busStop.BusStopID) + "'><span style='color:green; font-weight:bold'>Mở </span><img src=/Images/1349458781_tick.png /></a></td>" + "\n";
                }
                else if (busStop.BusStopStatus == 2)
                {
                    tableData += "<td><a href= '#' id='status" + HttpUtility.HtmlEncode(busStop.BusStopID) + "' onclick='fnChangeBusStopStatus(this.title,this.id)' title='" + HttpUtility.HtmlEncode(busStop.BusStopID) + "'><span style='color:red; font-weight:bold'>Khóa </span><img src=/Images/1356525985_lock.png /></a></td>" + "\n";
                }
                else
                {
                    tableData += "<td><a href= '#' id='status" + HttpUtility.HtmlEncode(busStop.BusStopID) + "' onclick='fnChangeBusStopStatus(this.title,this.id)' title='" + HttpUtility.HtmlEncode(busStop.BusStopID) + "'><span style='color:gray; font-weight:bold'>Đã Xóa </span></a></td>" + "\n";
                }

                tableData += " </tr>" + "\n";
            }
            tableData += "</table>" + "\n";
            return tableData;

        }

        /// <summary>
        /// Each call builds a new DataAccessDA and returns a fresh list. The static initializer of
        /// bslist uses it, and so does each write method to refresh the cache.
        /// </summary>
        public static List<BusStopDTO> loadBusStopList()
        {
            DataAccessDA dataAccess = new DataAccessDA();
            List<BusStopDTO> busStopList = dataAccess.LoadAllBusStop();
            return busStopList;
        }

        /// <summary>
        /// Hàm này lấy về thông tin chi tiết 1 trạm thông qua class data access
        /// </summary>
        public static void loadBusStopDetail(string id)
        {
            DataAccessDA dataAccess = new DataAccessDA();
            // The result replaces detail instead of being returned, so callers read detail after
            // this call.
            detail = dataAccess.LoadBustopByID(id);
        }

        /// <summary>
        /// Hàm này insert thông tin bus stop vào database thông qua class data access
        /// </summary>
        public static string addBusStop(BusStopDTO bs)
        {

            // Scans the cached bslist. A stop is rejected when its ID equals an existing one, or
            // when both coordinates exactly equal those of an existing stop. For example, a new
            // stop at the same X and Y as stop B12 is refused even with a different ID. A null
            // BusStopID throws here because Equals is called on it.
            foreach (BusStopDTO item in bslist)
            {
                if (bs.BusStopID.Equals(item.BusStopID) || (bs.BusStopCoorX == item.BusStopCoorX && bs.BusStopCoorY == item.BusStopCoorY))
                {
                    return "Trạm " + bs.BusStopID + " đã tồn tại hoặc trùng tọa độ";
                }
            }

            // A true result from CheckInputValue means rejection. The duplicate check runs first,
            // so a duplicate reports that message even when the ID is also too long.
            if (ad_Processings.CheckInputValue(bs.BusStopID, 10)) return "Mã trạm dài quá 10 kí tự";

            if (ad_Processings.CheckInputValue(bs.BusStopName, 50)) return "Tên trạm dài quá 50 kí tự";

            DataAccessDA dataAccess = new DataAccessDA();
            // The insert is reached only after every check has passed.
            dataAccess.InsertBusStop(bs);
            // Reloading the cache lets the next addBusStop or updateBusStop see the stop just
            // inserted.
            bslist = loadBusStopList();
            return "Thêm trạm thành công";
        }

        public static void changeStatus(string id, int status)
        {
            DataAccessDA dataAccess = new DataAccessDA();
            // Fetches the stored record so the new status can be compared with the current one.
            BusStopDTO bs = dataAccess.loadBSbyID(id);
            // When the status is already the requested value, nothing is written and the cache is
            // not reloaded.
            if (bs.BusStopStatus != status)
            {
                bs.BusStopStatus = status;
                // The status is set on the DTO and also passed as a separate argument to
                // UpdateBusStopStatus.
                dataAccess.UpdateBusStopStatus(bs, status);
                // Refreshes bslist so the cache reflects the new status.
                bslist = loadBusStopList();
            }
        }

        /// <summary>
        /// Hàm này update thông tin bus stop vào database thông qua class data access
        /// </summary>
        /// 
        public static string updateBusStop(BusStopDTO bs)
        {

            // Only coordinates are checked. A stop with the same ID is skipped, so an edit may
            // keep its own position but may not move onto another stop's exact X and Y.
            foreach (BusStopDTO item in bslist)
            {
                if (bs.BusStopCoorX == item.BusStopCoorX && bs.BusStopCoorY == item.BusStopCoorY && !bs.BusStopID.Equals(item.BusStopID))
                {
                    return "Trạm " + bs.BusStopID + "trùng tọa độ với trạm " + item.BusStopID ;
                }
            }
            // Unlike addBusStop, an update checks only the name length and does not check the ID
            // length.
            if (ad_Processings.CheckInputValue(bs.BusStopName, 50)) return "Tên trạm dài quá 50 kí tự";
            DataAccessDA dataAccess = new DataAccessDA();
            dataAccess.UpdateBusStop(bs);
            // Reloaded after the write so later coordinate checks compare against the edited
            // values.
            bslist = loadBusStopList();
            return "Chỉnh sửa trạm thành công";
            
        }
    }
}
