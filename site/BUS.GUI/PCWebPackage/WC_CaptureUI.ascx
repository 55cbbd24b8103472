<%@ Control Language="C#" Inherits="BusMapProject.BUS.GUI.PCWebPackage.WC_CaptureUI" %>
<div id="img" runat="server"></div>
<h3 id="capturetitle"></h3>
<div id="captureway"></div>
<script>
document.getElementById('capturetitle').innerHTML = WC_CaptureUI.getDivTieuDe().value;
document.getElementById('captureway').innerHTML = WC_CaptureUI.getDivDuongDi().value;
</script>
