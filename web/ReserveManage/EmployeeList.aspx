<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.ReserveManage.EmployeeList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeList</title>
  <script type="text/javascript">
    // The rows carry the talent's employee as itemid; an information table opens for the row last clicked.
    var itemid = "";
    document.onclick = function (e) { var row = e.target.closest("tr[itemid]"); if (row) itemid = row.getAttribute("itemid"); };
    function showDetailInfo(tableid) { location.href = "InfoMain.aspx?emid=" + itemid + "&TableID=" + tableid; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false" AllowSorting="true">
      <Columns>
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="EmployeeName" />
        <asp:BoundColumn DataField="TypeName" />
        <asp:BoundColumn DataField="RelayPositionName" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="CurrPositionName" />
      </Columns>
    </kd:KDGrid>
    <asp:Table id="detailInfo" runat="server" />
    <asp:LinkButton id="lbnDeleteEmployee" runat="server" />
    <asp:RadioButton id="cbxAll" runat="server" />
    <asp:RadioButton id="cbxSelect" runat="server" />
    <input type="hidden" id="hdReservedType" runat="server" />
    <input type="hidden" id="hdMultiSearchResults" runat="server" />
    <input type="hidden" id="hdFromCEO" runat="server" />
    <input type="hidden" id="selectemployee" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <asp:DropDownList id="drpEmpLevel" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbchangePosition" runat="server" />
    <asp:Label id="lDetailInfo" runat="server" />
  </form>
</body>
</html>
