<%@ Control Language="C#" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusStopViewListUI" %>
<h2>Danh sách trạm xe</h2>
<div id="bslist"></div>
<h3>Các trạm của một tuyến</h3>
Mã tuyến <input id="bsroute" /> <button type="button" id="bsroutefind" onclick="$('bsroutelist').innerHTML = val(WC_BusStopViewListUI.LoadBusStopByBRID(+$('bsroute').value))">Xem</button>
<div id="bsroutelist"></div>
<h3>Tọa độ các trạm</h3>
<div id="bscoords"></div>
<script>
if (view == 'stopviewlist') {
    $('bslist').innerHTML = val(DefaultA.loadbslist());
    $('bscoords').innerHTML = table(['ID', 'X', 'Y'], [val(WC_BusStopViewListUI.loadAllBusStopInfo()),
        val(WC_BusStopViewListUI.loadAllBusStopCoorX()), val(WC_BusStopViewListUI.loadAllBusStopCoorY())]);
}
</script>
