<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SortSolutionCreate" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SortSolutionCreate</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_sure" runat="server" />
    <erp:KDErpButton id="btn_cancel" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:DropDownList id="drSortType" runat="server">
      <asp:ListItem Value="0" />
      <asp:ListItem Value="1" />
      <asp:ListItem Value="2" />
    </asp:DropDownList>
    <asp:DropDownList id="drOrderBy" runat="server">
      <asp:ListItem Value="ASC" />
      <asp:ListItem Value="DESC" />
    </asp:DropDownList>
    <asp:TextBox id="txtUnitName" runat="server" />
    <asp:TextBox id="txtPeriodName" runat="server" />
    <asp:TextBox id="txtSortName" runat="server" />
    <asp:TextBox id="txtExamTypeName" runat="server" />
    <input type="hidden" id="hdPeriodsId" runat="server" />
    <input type="hidden" id="hdUnitId" runat="server" />
    <input type="hidden" id="hdRefresh" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
