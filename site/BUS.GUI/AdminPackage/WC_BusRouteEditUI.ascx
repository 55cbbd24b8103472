<%@ Control Language="C#" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusRouteEditUI" %>
<h2>Chỉnh sửa tuyến xe</h2>
<script>routeForm('bredit');</script>
<button type="button" id="breditsave" onclick="$('breditresult').innerHTML = val(WC_BusRouteViewDetailUI.EditRoute.apply(null, routeArgs('bredit')))">Lưu</button>
<span id="breditresult"></span>
