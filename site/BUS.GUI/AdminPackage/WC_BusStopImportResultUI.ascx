<%@ Control Language="C#" Inherits="BusMapProject.BUS.GUI.AdminPackage.WC_BusStopImportResultUI" %>
<h2>Nhập trạm từ file Excel</h2>
<span id="Label1" runat="server"></span>
<asp:Label ID="lb1" runat="server" />
<div id="table" runat="server"></div>
Mã trạm <input id="bsimportid" /> Tên trạm <input id="bsimportname" /> Tọa độ (x,y) <input id="bsimportcoord" />
<button type="button" id="bsimportadd" onclick="$('bsimportresult').innerHTML = val(WC_BusStopImportResultUI.AddNewBusStop($('bsimportid').value, $('bsimportname').value, $('bsimportcoord').value))">Thêm</button>
<span id="bsimportresult"></span>
<script>
function fnBusStopBinding(id) {
    var k = id.substring(3);
    $('bsimportid').value = $('tda' + k).textContent;
    $('bsimportname').value = $('tdb' + k).textContent;
}
</script>
