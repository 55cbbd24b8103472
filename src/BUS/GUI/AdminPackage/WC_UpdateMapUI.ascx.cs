using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.BusinessLogic;
using BusMapProject.BUS.DataAccess;
namespace BusMapProject.BUS.GUI.AdminPackage
{
    public class WC_UpdateMapUI : System.Web.UI.UserControl
    {
       
        protected void Page_Load(object sender, EventArgs e)
        {
            string strMessageLog = "";
            FindBusPathBL.LoadAllBusStopBL(ref strMessageLog);

            if (strMessageLog != "")
            {
                return;
            }

            UpdateMapBL.arrVirtualRoute_BSBegin.Clear();
            UpdateMapBL.arrVirtualRoute_BSBegin_CoorX.Clear();
            UpdateMapBL.arrVirtualRoute_BSBegin_CoorY.Clear();
            UpdateMapBL.arrVirtualRoute_BSEnd.Clear();
            UpdateMapBL.arrVirtualRoute_BSEnd_CoorX.Clear();
            UpdateMapBL.arrVirtualRoute_BSEnd_CoorY.Clear();

            UpdateMapBL.iCount = 0;

            DataTable dtShortestPath = FindBusPathBL.loadBusStopListBL();
            foreach (DataRow dr in dtShortestPath.Rows)
            {
                UpdateMapBL.UpdateVirtualRouteBL(ref strMessageLog, dr);
            }
        }
    }
}
