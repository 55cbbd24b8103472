<%@ Control Language="C#" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusStopEditUI" %>
<h2>Chỉnh sửa trạm xe</h2>
Mã trạm <input id="bseditid" readonly="readonly" /><br />
Tên trạm <input id="bseditname" /><br />
Tọa độ (x,y) <input id="bseditcoord" /><br />
Tình trạng <select id="bseditstatus"><option value="4">Giữ nguyên</option><option value="1">Mở</option><option value="2">Khóa</option><option value="3">Xóa</option></select><br />
<button type="button" id="bseditsave" onclick="$('bseditresult').innerHTML = val(WC_BusStopViewDetailUI.UpdateBusStop($('bseditid').value, $('bseditname').value, $('bseditcoord').value, +$('bseditstatus').value))">Lưu</button>
<span id="bseditresult"></span>
<script>
if (view == 'stopdetailed_enable') {
    $('bseditid').value = val(WC_BusStopViewListUI.LoadBusStopDetailType(1));
    $('bseditname').value = val(WC_BusStopViewListUI.LoadBusStopDetailType(2));
    $('bseditcoord').value = val(WC_BusStopViewListUI.LoadBusStopDetailType(3)) + ',' + val(WC_BusStopViewListUI.LoadBusStopDetailType(4));
}
</script>
