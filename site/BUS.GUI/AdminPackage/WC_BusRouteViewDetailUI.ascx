<%@ Control Language="C#" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusRouteViewDetailUI" %>
<h2>Chi tiết tuyến xe</h2>
Đang mở: <span id="brstatus"></span><br />
Đường đi: <span id="brmap"></span>
<h3>Lượt đi</h3><div id="brout"></div>
<h3>Lượt về</h3><div id="brback"></div>
<a href="?viewtype=routedetailed_enable">Chỉnh sửa</a>
<script>
if (view == 'routedetailed') {
    $('brstatus').innerHTML = val(WC_BusRouteViewDetailUI.LoadStatus());
    $('brmap').innerHTML = val(WC_BusRouteViewDetailUI.LoadMap());
    $('brout').innerHTML = table(['X', 'Y'], [val(WC_BusRouteViewDetailUI.LoadX(1)), val(WC_BusRouteViewDetailUI.LoadY(1))]);
    $('brback').innerHTML = table(['X', 'Y'], [val(WC_BusRouteViewDetailUI.LoadX(2)), val(WC_BusRouteViewDetailUI.LoadY(2))]);
}
</script>
