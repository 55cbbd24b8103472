<%@ Control Language="C#" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusRouteCreateUI" %>
<h2>Thêm tuyến xe</h2>
<script>routeForm('brnew');</script>
<button type="button" id="brnewadd" onclick="$('brnewresult').innerHTML = val(WC_BusRouteCreateUI.addRoute.apply(null, routeArgs('brnew')))">Thêm</button>
<span id="brnewresult"></span>
<div id="routelines"></div>
<h3>Các trạm</h3>
<div id="brnewstops"></div>
<script>
if (view == 'routecreate')
    $('brnewstops').innerHTML = table(['ID', 'X', 'Y'], [val(WC_BusRouteCreateUI.loadAllBusStopInfo()),
        val(WC_BusRouteCreateUI.loadAllBusStopCoorX()), val(WC_BusRouteCreateUI.loadAllBusStopCoorY())]);
</script>
