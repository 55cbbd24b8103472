/*
 * Rebuilds the virtual-route data in UpdateMapBL on every load. It loads all stops through
 * FindBusPathBL, empties the six static begin and end arrays and resets iCount, then passes each
 * row of FindBusPathBL.loadBusStopListBL to UpdateVirtualRouteBL. If loading the stops put a
 * message in strMessageLog, the arrays stay empty and no rows are processed.
 */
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
        protected string strMessageLog = ""; // shown on the view
        protected void Page_Load(object sender, EventArgs e)
        {
            FindBusPathBL.LoadAllBusStopBL(ref strMessageLog);

            UpdateMapBL.arrVirtualRoute_BSBegin.Clear();
            UpdateMapBL.arrVirtualRoute_BSBegin_CoorX.Clear();
            UpdateMapBL.arrVirtualRoute_BSBegin_CoorY.Clear();
            UpdateMapBL.arrVirtualRoute_BSEnd.Clear();
            UpdateMapBL.arrVirtualRoute_BSEnd_CoorX.Clear();
            UpdateMapBL.arrVirtualRoute_BSEnd_CoorY.Clear();

            UpdateMapBL.iCount = 0;

            if (strMessageLog != "")
            {
                return;
            }

            DataTable dtShortestPath = FindBusPathBL.loadBusStopListBL();
            foreach (DataRow dr in dtShortestPath.Rows)
            {
                UpdateMapBL.UpdateVirtualRouteBL(ref strMessageLog, dr);
            }
        }
    }
}
