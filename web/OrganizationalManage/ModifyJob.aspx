<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.ModifyJob" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ModifyJob</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtDesc" runat="server" />
    <asp:TextBox id="txtJobname" runat="server" />
    <asp:TextBox id="txtIndex" runat="server" />
    <span id="indexerrorMsg" style="display:none">序号必须是不小于0的整数！</span>
    <asp:Literal id="lberrmsg" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtDesc" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="lbscript" runat="server" /></script>
</body>
</html>
