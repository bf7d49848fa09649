<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SortSolutionCreate" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SortSolutionCreate</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_sure" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <erp:KDErpButton id="btn_cancel" runat="server" OnClientClick="window.close(); return false;" />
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
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择组织单元</a>
    <script type="text/javascript">
      // OrgUnitTree's 确定 hands the unit as "name~id~…": 所属组织单元 (txtUnitName, hdUnitId).
      function f_setUnit(node) { var n = node.split("~"); document.getElementById("txtUnitName").value = n[0]; document.getElementById("hdUnitId").value = n[1]; }
    </script>
    <asp:TextBox id="txtPeriodName" runat="server" />
    <a href="#" onclick="F7Open('gatherperiod', false, 'f_setPeriod'); return false;">选择考核周期</a>
    <script type="text/javascript">
      // F7（汇总期间，单选）交回的期间：ID 放进 hdPeriodsId，名称显示在 txtPeriodName
      function f_setPeriod(ids, names) { document.getElementById("hdPeriodsId").value = ids[0]; document.getElementById("txtPeriodName").value = names[0]; }
    </script>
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
