<%@ Control Language="C#" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusStopConnectionEditUI" %>
<h2>Sửa liên kết</h2>
Mã liên kết <input id="ceid" /> <button type="button" id="celoadbutton" onclick="ceLoad()">Xem</button><br />
Từ trạm <input id="cebs1" /> <span id="cebs1coord"></span><br />
Đến trạm <input id="cebs2" /> <span id="cebs2coord"></span><br />
Chiều dài <input id="celength" /><br />
Các điểm đường đi (mỗi dòng: x,y)<br /><textarea id="cepoints" rows="5" cols="40"></textarea><br />
<button type="button" id="cesave" onclick="ceSave()">Lưu</button> <span id="ceresult"></span>
<script>
function ceLoad() {
    var id = +$('ceid').value;
    $('cebs1').value = val(WC_BusStopConnectionEditUI.LoadLineContent(id, 1));
    $('cebs2').value = val(WC_BusStopConnectionEditUI.LoadLineContent(id, 2));
    $('celength').value = val(WC_BusStopConnectionEditUI.LoadLineContent(id, 4));
    $('cebs1coord').innerHTML = val(WC_BusStopConnectionEditUI.LoadCoor(1)) + ',' + val(WC_BusStopConnectionEditUI.LoadCoor(2));
    $('cebs2coord').innerHTML = val(WC_BusStopConnectionEditUI.LoadCoor(3)) + ',' + val(WC_BusStopConnectionEditUI.LoadCoor(4));
    var x = val(WC_BusStopConnectionEditUI.LoadX()), y = val(WC_BusStopConnectionEditUI.LoadY());
    $('cepoints').value = x.map(function (v, i) { return v + ',' + y[i]; }).slice(1, -1).join('\n'); // the two ends are the stops
}
function ceSave() {
    var coord = $('cepoints').value.split('\n').filter(function (p) { return p.trim(); }).map(function (p) { return ':' + p.trim(); }).join('');
    $('ceresult').innerHTML = val(WC_BusStopConnectionEditUI.EditConnection($('ceid').value, $('cebs1').value, $('cebs2').value, $('celength').value, coord));
}
if (view == 'connectionedit' && query('id')) { $('ceid').value = query('id'); ceLoad(); }
</script>
