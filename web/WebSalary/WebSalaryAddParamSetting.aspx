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
    <input type="hidden" id="txtTargetID" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
