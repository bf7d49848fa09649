<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionPlan" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionPlan</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtPositionNumber" runat="server" />
    <asp:ListBox id="lbPositionMember" runat="server" />
    <asp:ImageButton id="imgBtnFilter" runat="server" />
    <asp:LinkButton id="lbLeft" runat="server" />
    <asp:LinkButton id="lbRight" runat="server" />
    <input type="hidden" id="hdSelectedEmployeeIDs" runat="server" />
    <asp:TextBox id="txtEmployeeName" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <asp:DropDownList id="ddlPosition" runat="server" />
    <input type="hidden" id="hdUnitId" runat="server" />
    <asp:LinkButton id="lbRefreshPosition" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
    <erp:KDErpButton id="btnView" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
