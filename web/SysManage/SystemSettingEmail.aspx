<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.SystemSettingEmail" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SystemSettingEmail</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_sendemail_1" runat="server" OnClientClick="window.open('../OrganizationalManage/ShowSendTestMail.aspx'); return false;" />
    <asp:LinkButton id="lbtsave" runat="server" />
    <asp:TextBox id="txtmailaddr" runat="server" />
    <asp:CheckBox id="ckIsAuthen" runat="server" />
    <asp:CheckBox id="chkIsSenderAuthen" runat="server" />
    <asp:CheckBox id="chkIsISO" runat="server" />
    <asp:CheckBox id="ckIsUseAdminMailAddress" runat="server" />
    <asp:TextBox id="txtAuthenAccount" runat="server" />
    <asp:TextBox id="txtAuthenPassword" runat="server" />
    <asp:TextBox id="txtAdminEmail" runat="server" />
    <asp:CheckBox id="ckToMail" runat="server" />
    <asp:LinkButton id="lbsave" runat="server" />
    <script type="text/javascript">
      // 代码写入的答复：发到邮件而没有系统管理员邮箱时（推断的提示），保存成功时
      function f_alert() { alert("消息和任务发送到邮件时，须填写系统管理员的邮箱！"); }
      function f_savesucceed() { alert("保存成功！"); }
    </script>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:RegularExpressionValidator id="emailFamatValidate" runat="server" ControlToValidate="txtAdminEmail" />
    <asp:CheckBox id="ckIsMailDisplayLink" runat="server" />
    <asp:TextBox id="txtMailDispayLink" runat="server" />
  </form>
</body>
</html>
