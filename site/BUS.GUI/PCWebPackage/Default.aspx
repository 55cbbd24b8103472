<%@ Page Language="C#" Inherits="BusMapProject.BUS.GUI.PCWebPackage.DefaultU" %>
<%@ Register TagPrefix="uc" TagName="Capture" Src="WC_CaptureUI.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>Bản đồ xe buýt TP.HCM</title></head>
<body>
<form id="form1" runat="server">
<script src="/Scripts/busmap.js"></script>
<script src="/stubs/Facebook/sdk.js"></script>
<h1>Bản đồ xe buýt TP.HCM</h1>
<div id="message"></div>

<h2>Tìm đường đi</h2>
Từ <select id="begin"></select> đến <select id="end"></select>
<select id="type"><option value="0">Đường đi ngắn nhất</option><option value="1">Ít trạm nhất</option><option value="2">Ít đổi tuyến nhất</option></select>
<button type="button" id="find" onclick="showWay(DefaultU, $('type').value, $('begin').value, $('end').value)">Tìm</button>
<button type="button" id="sharebutton" onclick="share(DefaultU, $('begin').value + ' - ' + $('end').value, 'Default.aspx?view=capture#sharedpicture')">Chia sẻ</button>
<div id="directions"></div><div id="waystops"></div><div id="waypoints"></div>

<h2>Tìm trạm theo tên</h2>
<input id="stopname" /> <button type="button" id="findstop" onclick="findStop()">Tìm</button>
<div id="foundstops"></div>

<h2>Tuyến xe</h2>
<select id="route"></select> <button type="button" id="showroute" onclick="showRoute($('route').value)">Xem</button>
<div id="routedetail"></div><div id="routestops"></div><div id="routepoints"></div>

<h2>Tất cả trạm xe (<span id="stopcount"></span>)</h2>
<div id="stops"></div>

<h2 id="sharedpicture">Hình chia sẻ</h2>
<uc:Capture ID="tabcapture" runat="server" />

<h2>Liên hệ</h2>
Tên <input id="mailname" /> E-mail <input id="mailfrom" /><br />
<textarea id="mailtext" rows="4" cols="60"></textarea><br />
<button type="button" id="sendmail" onclick="sendMail(DefaultU)">Gửi</button> <span id="mailresult"></span>
</form>
<script>
var ids = val(DefaultU.loadAllBusStopID()), names = val(DefaultU.loadAllBusStopName());
$('stopcount').innerHTML = val(DefaultU.loadAllBusStopIndex());
$('stops').innerHTML = table(['ID', 'Trạm', 'X', 'Y', 'Tuyến'],
    [ids, names, val(DefaultU.loadAllBusStopCoorX()), val(DefaultU.loadAllBusStopCoorY()), val(DefaultU.loadAllBusStopListRouteByStop())]);
options($('begin'), ids, names);
options($('end'), ids, names);
val(DefaultU.loadAllBusRoute());
options($('route'), val(DefaultU.loadAllBusRoute_RouteID()), val(DefaultU.loadAllBusRoute_RouteName()));

function findStop() {
    var routes = val(DefaultU.LoadBusStopDetailByName($('stopname').value));
    $('foundstops').innerHTML = table(['ID', 'Trạm', 'X', 'Y', 'Tuyến'], [val(DefaultU.LoadBusStopByBS_Begin_End_ID()),
        val(DefaultU.LoadBusStopByBS_Begin_End_Name()), val(DefaultU.LoadBusStopByBS_Begin_End_CoorX()),
        val(DefaultU.LoadBusStopByBS_Begin_End_CoorY()), routes]);
}

function showRoute(id) {
    showRouteDetail(DefaultU, id);
    $('routestops').innerHTML = (val(DefaultU.loadBusStop_ByRouteID(id)) || '') + table(['ID', 'Trạm', 'X', 'Y'],
        [val(DefaultU.loadBusStopByRoute_ID()), val(DefaultU.loadBusStopByRoute_Name()),
         val(DefaultU.loadBusStopByRouteID_CoorX()), val(DefaultU.loadBusStopByRouteID_CoorY())]);
    $('routepoints').innerHTML = (val(DefaultU.loadBusRoute_ByRouteID(id)) || '') + table(['X', 'Y'],
        [val(DefaultU.loadBusRoute_CoorX()), val(DefaultU.loadBusRoute_CoorY())]);
}
</script>
</body>
</html>
