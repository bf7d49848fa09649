<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeListPrintSelectUnit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeListPrintSelectUnit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgOk" runat="server" OnClientClick="__doPostBack('lbAction', ''); return false;" />
    <erp:KDErpButton id="imgCancel" runat="server" OnClientClick="window.close(); return false;" />
    <erp:KDErpButton id="btn_recalculation_1" runat="server" OnClientClick="__doPostBack('lbRefreshData', ''); return false;" />
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择组织单元</a>
    <input type="hidden" id="hdUnitCode" runat="server" />
    <input type="hidden" id="hdUnitID" runat="server" />
    <asp:TextBox id="UnitName" runat="server" />
    <asp:TextBox id="txtLastMonthTotal" runat="server" />
    <asp:TextBox id="txtThisMonthTotal" runat="server" />
    <asp:TextBox id="txtAddRate" runat="server" />
    <asp:TextBox id="txtRate" runat="server" />
    <asp:TextBox id="EmpolyeeName" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbAction" runat="server" />
    <asp:LinkButton id="lbRefreshData" runat="server" />
    <asp:LinkButton id="lbSelectDept" runat="server" />
    <script type="text/javascript">
      // 组织单元树返回 "名称~ID~代码"，按所选单元的代码重算（lbSelectDept）
      function f_setUnit(node) { document.getElementById("hdUnitCode").value = node.split("~")[2]; __doPostBack('lbSelectDept', ''); }
    </script>
  </form>
</body>
</html>
