<%@ Control Language="C#" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusRouteSearchUI" %>
<h2>Tìm tuyến xe</h2>
Tên tuyến <input id="brsearch" /> <button type="button" id="brsearchfind" onclick="$('brsearchlist').innerHTML = val(DefaultA.searchbusroute($('brsearch').value))">Tìm</button>
<div id="brsearchlist"></div>
