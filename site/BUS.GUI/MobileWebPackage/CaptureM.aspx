<%@ Page Language="C#" Inherits="BusMapProject.BUS.GUI.MobileWebPackage.CaptureM" %>
<%@ Register TagPrefix="uc" TagName="Capture" Src="~/BUS.GUI/PCWebPackage/WC_CaptureUI.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width" /><title>Chia sẻ đường đi</title></head>
<body>
<form id="Form1" runat="server">
<uc:Capture ID="tabcapture" runat="server" />
<p><a href="default.aspx">Trang chủ</a></p>
</form>
</body>
</html>
