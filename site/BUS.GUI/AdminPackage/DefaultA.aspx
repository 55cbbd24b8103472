<%@ Page Language="C#" Inherits="BusMapProject.BUS.GUI.AdminPackage.DefaultA" %>
<%@ Register TagPrefix="uc" TagName="StopViewList" Src="WC_BusStopViewListUI.ascx" %>
<%@ Register TagPrefix="uc" TagName="StopSearch" Src="WC_BusStopSearchUI.ascx" %>
<%@ Register TagPrefix="uc" TagName="StopCreate" Src="WC_BusStopCreateUI.ascx" %>
<%@ Register TagPrefix="uc" TagName="StopDetail" Src="WC_BusStopViewDetailUI.ascx" %>
<%@ Register TagPrefix="uc" TagName="StopEdit" Src="WC_BusStopEditUI.ascx" %>
<%@ Register TagPrefix="uc" TagName="StopImport" Src="WC_BusStopImportResultUI.ascx" %>
<%@ Register TagPrefix="uc" TagName="ConnectionCreate" Src="WC_CreateBusStopConnectionUI.ascx" %>
<%@ Register TagPrefix="uc" TagName="ConnectionEdit" Src="WC_BusStopConnectionEditUI.ascx" %>
<%@ Register TagPrefix="uc" TagName="RouteViewList" Src="WC_BusRouteViewListUI.ascx" %>
<%@ Register TagPrefix="uc" TagName="RouteSearch" Src="WC_BusRouteSearchUI.ascx" %>
<%@ Register TagPrefix="uc" TagName="RouteCreate" Src="WC_BusRouteCreateUI.ascx" %>
<%@ Register TagPrefix="uc" TagName="RouteDetail" Src="WC_BusRouteViewDetailUI.ascx" %>
<%@ Register TagPrefix="uc" TagName="RouteEdit" Src="WC_BusRouteEditUI.ascx" %>
<%@ Register TagPrefix="uc" TagName="UpdateMap" Src="WC_UpdateMapUI.ascx" %>
<%@ Register TagPrefix="uc" TagName="UserLog" Src="WC_UserLogUI.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>Quản trị bản đồ xe buýt</title>
<style>.view { display: none; }</style></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<script src="/Scripts/busmap.js"></script>
<script src="/stubs/GoogleMaps/directions.js"></script>
<script>
var view = query('viewtype') || 'stopviewlist';

// the stop and route tables' links (BusStopBL, BusRouteBL)
function clickedit(id) { val(WC_BusStopViewListUI.load(id)); }
function clickeditforroute(id) { val(WC_BusRouteViewListUI.load(+id)); }
function fnChangeBusStopStatus(id, element) { // open -> locked -> deleted -> open
    var status = $(element).textContent.indexOf('Mở') >= 0 ? 2 : $(element).textContent.indexOf('Khóa') >= 0 ? 3 : 1;
    val(WC_BusStopViewListUI.UpdateBusStopStatus(id, status));
    location.reload();
}
function fnChangeBusRouteStatus(id, element) {
    val(WC_BusRouteViewListUI.UpdateBusRouteStatus(+id, $(element).textContent.indexOf('Mở') >= 0 ? 0 : 1));
    location.reload();
}

// a route's form (create and edit): its fields, and its lines (":lineId:lineId…") from the stops "A,B,C" in order
var routeFields = [['sotuyen', 'Số tuyến'], ['tentuyen', 'Tên tuyến'], ['loaihinh', 'Loại hình hoạt động'], ['culy', 'Cự ly'],
    ['sochuyen', 'Số chuyến'], ['tgchuyen', 'Thời gian chuyến'], ['giancach', 'Giãn cách'], ['thoigianhoatdong', 'Thời gian hoạt động'],
    ['loaixe', 'Loại xe'], ['donvidamnhan', 'Đơn vị đảm nhận']];
function routeForm(prefix) {
    document.write(routeFields.map(function (f) { return f[1] + ' <input id="' + prefix + f[0] + '" /><br />'; }).join('') +
        'Lượt đi (các trạm: A,B,C) <input id="' + prefix + 'luotdi" /><br />Lượt về (các trạm) <input id="' + prefix + 'luotve" /><br />');
}
function routeLines(stops) {
    var ids = stops.split(',').filter(function (s) { return s; }), lines = '', shown = [];
    for (var i = 1; i < ids.length; i++) {
        var line = val(WC_BusRouteCreateUI.CheckLine(ids[i], ids[i - 1]));
        shown.push(ids[i - 1] + ' → ' + ids[i] + ': ' + line + ' ' + val(WC_BusRouteCreateUI.CheckLineS(ids[i - 1], ids[i])) +
            ' (' + val(WC_BusRouteCreateUI.Xpoint()).join(' ') + ' / ' + val(WC_BusRouteCreateUI.Ypoint()).join(' ') + ')');
        lines += ':' + line;
    }
    if ($('routelines')) $('routelines').innerHTML += shown.join('<br />') + '<br />';
    return lines;
}
function routeArgs(prefix) {
    return routeFields.map(function (f) { return $(prefix + f[0]).value; })
        .concat([routeLines($(prefix + 'luotdi').value), routeLines($(prefix + 'luotve').value)]);
}
</script>
<h1>Quản trị bản đồ xe buýt</h1>
<p><a href="?viewtype=stopviewlist">Trạm xe</a> | <a href="?viewtype=stopsearch">Tìm trạm</a> | <a href="?viewtype=stopcreate">Thêm trạm</a> |
<a href="?viewtype=connectioncreate">Thêm liên kết</a> | <a href="?viewtype=connectionedit">Sửa liên kết</a> |
<a href="?viewtype=routeviewlist">Tuyến xe</a> | <a href="?viewtype=routesearch">Tìm tuyến</a> | <a href="?viewtype=routecreate">Thêm tuyến</a> |
<a href="?viewtype=updatebusmap">Cập nhật bản đồ</a> | <a href="LoginUI.aspx">Đăng xuất</a></p>
<div id="message"></div>
<div class="view" id="v_stopviewlist"><uc:StopViewList ID="stopviewlist" runat="server" /></div>
<div class="view" id="v_stopsearch"><uc:StopSearch ID="stopsearch" runat="server" /></div>
<div class="view" id="v_stopcreate"><uc:StopCreate ID="stopcreate" runat="server" /></div>
<div class="view" id="v_stopdetailed"><uc:StopDetail ID="stopdetailed" runat="server" /></div>
<div class="view" id="v_stopdetailed_enable"><uc:StopEdit ID="stopdetailed_enable" runat="server" /></div>
<div class="view" id="v_stopimport"><uc:StopImport ID="stopimport" runat="server" /></div>
<div class="view" id="v_connectioncreate"><uc:ConnectionCreate ID="connectioncreate" runat="server" /></div>
<div class="view" id="v_connectionedit"><uc:ConnectionEdit ID="connectionedit" runat="server" /></div>
<div class="view" id="v_routeviewlist"><uc:RouteViewList ID="routeviewlist" runat="server" /></div>
<div class="view" id="v_routesearch"><uc:RouteSearch ID="routesearch" runat="server" /></div>
<div class="view" id="v_routecreate"><uc:RouteCreate ID="routecreate" runat="server" /></div>
<div class="view" id="v_routedetailed"><uc:RouteDetail ID="routedetailed" runat="server" /></div>
<div class="view" id="v_routedetailed_enable"><uc:RouteEdit ID="routedetailed_enable" runat="server" /></div>
<div class="view" id="v_updatebusmap"><uc:UpdateMap ID="updatebusmap" runat="server" /></div>
<uc:UserLog ID="WC_UpdateMapUI1" runat="server" />
</form>
<script>$('v_' + view).style.display = 'block';</script>
</body>
</html>
