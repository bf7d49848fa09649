<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.AppExportWithUser" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppExportWithUser</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtUserName" runat="server" />
    <asp:RequiredFieldValidator id="rfvUserName" runat="server" ControlToValidate="txtUserName" />
    <asp:TextBox id="txtUserPwd" runat="server" TextMode="Password" />
    <asp:TextBox id="txtConfirmPwd" runat="server" TextMode="Password" />
    <asp:CompareValidator id="cvPwd" runat="server" ControlToValidate="txtConfirmPwd" ControlToCompare="txtUserPwd" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
    <script><asp:Literal id="lbScript" runat="server" /><asp:Literal id="lbInit" runat="server" /></script>
  </form>
</body>
</html>
