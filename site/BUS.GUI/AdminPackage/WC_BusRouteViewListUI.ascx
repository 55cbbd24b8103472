<%@ Control Language="C#" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusRouteViewListUI" %>
<h2>Danh sách tuyến xe</h2>
<%= BusMapProject.BUS.BusinessLogic.BusRouteBL.loadTable() %>
