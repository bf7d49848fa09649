<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.WebSalary.WebSalaryAddParamSetting" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WebSalaryAddParamSetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDErpButton id="imgSure" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <asp:TextBox id="txtTargetName" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <asp:DropDownList id="ddlInPositionType" runat="server" />
    <asp:CheckBox id="rbt_isConAdd" runat="server" />
    <asp:TextBox id="txtSchemaName" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <input type="hidden" id="txtUnitCode" runat="server" />
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择组织单元</a>
    <script type="text/javascript">
      // 组织单元树交回"名称~ID~代码…"，本页存组织单元代码
      function f_setUnit(node) { var n = node.split("~"); document.getElementById("txtUnit").value = n[0]; document.getElementById("txtUnitCode").value = n[2]; }
    </script>
    <input type="hidden" id="txtTargetID" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
