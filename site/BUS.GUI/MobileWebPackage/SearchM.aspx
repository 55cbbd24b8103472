<%@ Page Language="C#" Inherits="BusMapProject.BUS.GUI.MobileWebPackage.SearchM" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width" /><title>Tuyến xe</title></head>
<body>
<form id="Form2" runat="server">
<script src="/Scripts/busmap.js"></script>
<h1>Tuyến xe</h1>
<div id="message"></div>
<select id="route"></select> <button type="button" id="showroute" onclick="showRouteDetail(SearchM, $('route').value)">Xem</button>
<div id="routedetail"></div>
<p><a href="default.aspx">Tìm đường đi</a></p>
</form>
<script>
val(SearchM.loadAllBusRoute());
options($('route'), val(SearchM.loadAllBusRoute_RouteID()), val(SearchM.loadAllBusRoute_RouteName()));
</script>
</body>
</html>
