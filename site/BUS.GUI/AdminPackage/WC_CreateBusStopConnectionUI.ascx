<%@ Control Language="C#" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_CreateBusStopConnectionUI" %>
<h2>Thêm liên kết giữa hai trạm</h2>
Từ trạm <input id="cnbs1" onchange="cnShow(this.value, 'cnbs1info')" /> <span id="cnbs1info"></span><br />
Đến trạm <input id="cnbs2" onchange="cnShow(this.value, 'cnbs2info')" /> <span id="cnbs2info"></span><br />
Chiều dài <input id="cnlength" /><br />
Các điểm đường đi (mỗi dòng: x,y)<br /><textarea id="cnpoints" rows="5" cols="40"></textarea><br />
<button type="button" id="cnadd" onclick="cnAdd()">Thêm</button> <span id="cnresult"></span>
<script>
function cnShow(id, target) {
    val(WC_CreateBusStopConnectionUI.load(id));
    $(target).innerHTML = [2, 3, 4].map(function (t) { return val(WC_CreateBusStopConnectionUI.LoadBusStopDetailType(t)); }).join(' ');
}
function cnAdd() {
    var coord = $('cnpoints').value.split('\n').filter(function (p) { return p.trim(); }).map(function (p) { return ':' + p.trim(); }).join('');
    $('cnresult').innerHTML = val(WC_CreateBusStopConnectionUI.AddNewConnection($('cnbs1').value, $('cnbs2').value, $('cnlength').value, coord));
}
</script>
