<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.SystemSettingSms" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SystemSettingSms</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:CheckBox id="chkSendAllSms" runat="server" />
    <asp:CheckBox id="chkAim" runat="server" />
    <asp:CheckBox id="chkPerformance" runat="server" />
    <erp:KDErpButton id="btnSendMsg" runat="server" OnClientClick="window.open('TestMessageSend.aspx?mode=tosms&m_authenType=false'); return false;" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
