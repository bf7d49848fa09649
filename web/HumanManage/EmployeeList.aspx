<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false" AllowSorting="true">
      <Columns>
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="EmployeeCode" />
        <asp:BoundColumn DataField="EmployeeName" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="EmployeeType" />
      </Columns>
    </kd:KDGrid>
    <asp:Table id="detailInfo" runat="server" />
    <asp:LinkButton id="lbnDeleteEmployee" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <asp:RadioButton id="cbxAll" runat="server" />
    <asp:RadioButton id="cbxSelect" runat="server" />
    <input type="hidden" id="complexSearchResult" runat="server" />
    <input type="hidden" id="theStatus" runat="server" />
    <input type="hidden" id="hdMultiSearchResults" runat="server" />
    <input type="hidden" id="selectemployee" runat="server" />
    <asp:DropDownList id="drpEmpLevel" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbchangePosition" runat="server" />
    <input type="hidden" id="changePosition" runat="server" />
    <asp:Label id="lDetailInfo" runat="server" />
  </form>
</body>
</html>
