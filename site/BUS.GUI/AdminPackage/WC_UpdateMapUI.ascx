<%@ Control Language="C#" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_UpdateMapUI" %>
<h2>Cập nhật bản đồ</h2>
<div id="ummessage"><%= HttpUtility.HtmlEncode(strMessageLog) %></div>
<h3>Các cặp trạm gần nhau chưa cùng tuyến</h3>
<div id="umpairs"></div>
<button type="button" id="umwalk" onclick="umWalk()">Tạo đường đi bộ</button> <span id="umwalkresult"></span><br />
<button type="button" id="umdelete" onclick="val(DefaultA.Delete()); $('umresult').innerHTML = 'Đã xóa các đường đi cũ.'">Xóa các đường đi cũ</button>
<button type="button" id="umcalculate" onclick="val(DefaultA.Calculate()); $('umresult').innerHTML = 'Đã tính lại các đường đi.'">Tính lại các đường đi</button>
<span id="umresult"></span>
<script>
var umBegin, umEnd, umBeginX, umBeginY, umEndX, umEndY;
if (view == 'updatebusmap') {
    umBegin = val(DefaultA.LoadVirtualRoute_BSBegin()); umEnd = val(DefaultA.LoadVirtualRoute_BSEnd());
    umBeginX = val(DefaultA.LoadVirtualRoute_BSBegin_CoorX()); umBeginY = val(DefaultA.LoadVirtualRoute_BSBegin_CoorY());
    umEndX = val(DefaultA.LoadVirtualRoute_BSEnd_CoorX()); umEndY = val(DefaultA.LoadVirtualRoute_BSEnd_CoorY());
    $('umpairs').innerHTML = val(DefaultA.LoadVirtualRoute_Index()) + ' cặp' +
        table(['Từ trạm', 'X', 'Y', 'Đến trạm', 'X', 'Y'], [umBegin, umBeginX, umBeginY, umEnd, umEndX, umEndY]);
}
// each pair's walking distance (m) and time (s) from the directions service, handed back in the pairs' order
function umWalk() {
    var service = new google.maps.DirectionsService();
    umBegin.forEach(function (b, i) {
        service.route({ origin: new google.maps.LatLng(+umBeginX[i], +umBeginY[i]), destination: new google.maps.LatLng(+umEndX[i], +umEndY[i]),
            travelMode: google.maps.TravelMode.WALKING }, function (result, status) {
            var leg = result.routes[0].legs[0];
            val(DefaultA.GetDistanceAndTimeTravel(String(leg.distance.value), String(leg.duration.value)));
        });
    });
    $('umwalkresult').innerHTML = 'Đã xử lý ' + umBegin.length + ' cặp.';
}
</script>
