<%@ Control Language="C#" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusStopSearchUI" %>
<h2>Tìm trạm xe</h2>
Tên trạm <input id="bssearch" /> <button type="button" id="bssearchfind" onclick="$('bssearchlist').innerHTML = val(DefaultA.searchbusstop($('bssearch').value))">Tìm</button>
<div id="bssearchlist"></div>
