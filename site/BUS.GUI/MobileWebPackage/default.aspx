<%@ Page Language="C#" Inherits="BusMapProject.BUS.GUI.MobileWebPackage.DefaultM" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width" /><title>Xe buýt TP.HCM</title></head>
<body>
<form id="Form1" runat="server">
<script src="/Scripts/busmap.js"></script>
<script src="/stubs/Facebook/sdk.js"></script>
<h1>Tìm đường đi</h1>
<div id="message"></div>
Từ <select id="begin"></select><br />đến <select id="end"></select><br />
<select id="type"><option value="0">Đường đi ngắn nhất</option><option value="1">Ít trạm nhất</option><option value="2">Ít đổi tuyến nhất</option></select><br />
<button type="button" id="find" onclick="location.href = 'ResultM.aspx?type=' + $('type').value + '&begin=' + $('begin').value + '&end=' + $('end').value">Tìm</button>
<button type="button" id="sharebutton" onclick="$('directions').innerHTML = val(DefaultM.LoadBusStopByBS_Begin_End($('type').value, $('begin').value, $('end').value)); share(DefaultM, $('begin').value + ' - ' + $('end').value, 'CaptureM.aspx')">Chia sẻ</button>
<div id="directions" style="display:none"></div>
<p><a href="SearchM.aspx">Tuyến xe</a> | <a href="ContactM.aspx">Liên hệ</a></p>
<h2>Gửi thư</h2>
Tên <input id="mailname" /><br />E-mail <input id="mailfrom" /><br />
<textarea id="mailtext" rows="4" cols="30"></textarea><br />
<button type="button" id="sendmail" onclick="sendMail(DefaultM)">Gửi</button> <span id="mailresult"></span>
</form>
<script>
var ids = val(DefaultM.loadAllBusStopID()), names = val(DefaultM.loadAllBusStopName());
options($('begin'), ids, names);
options($('end'), ids, names);
</script>
</body>
</html>
