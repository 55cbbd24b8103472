<%@ Control Language="C#" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusStopViewDetailUI" %>
<h2>Chi tiết trạm xe</h2>
<div id="bsdetail"></div>
<a href="?viewtype=stopdetailed_enable">Chỉnh sửa</a>
<script>
if (view == 'stopdetailed')
    $('bsdetail').innerHTML = table(['Mã trạm', 'Tên trạm', 'X', 'Y', 'Tình trạng'],
        [1, 2, 3, 4, 5].map(function (t) { return [val(WC_BusStopViewListUI.LoadBusStopDetailType(t))]; }));
</script>
