<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.ShowSendTestMail" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ShowSendTestMail</title>
  <script type="text/javascript">
    // Results of 确定 (send): sent, and the window closes; the attachment not taken; the mail not sent (推断 texts).
    function f_sendedEmail() { alert("测试邮件已发送！"); window.close(); }
    function f_setInfo() { alert("附件上传失败！"); }
    function f_sendUnsuccessful(msg) { alert("测试邮件发送失败：" + msg); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn2" OnClientClick="window.close(); return false;" runat="server" />
    <erp:KDErpButton id="imgBtnSure" OnClientClick="__doPostBack('send', ''); return false;" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidatorName" runat="server" ControlToValidate="txtName" />
    <asp:TextBox id="txtDescription" runat="server" />
    <asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtName" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="send" runat="server" />
    <input type="file" id="template" runat="server" />
    <asp:TextBox id="txtSubject" runat="server" />
    <asp:TextBox id="txtBody" runat="server" />
    <asp:Literal id="hintInfo" runat="server" />
  </form>
</body>
</html>
