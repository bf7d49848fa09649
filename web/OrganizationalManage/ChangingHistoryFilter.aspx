<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.ChangingHistoryFilter" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ChangingHistoryFilter</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:Panel id="panelFromEmployee" runat="server" />
    <asp:Panel id="panelNoFromEmployee" runat="server" />
    <asp:TextBox id="txtEventSource" runat="server" />
    <asp:TextBox id="txtEmName" runat="server" />
    <asp:TextBox id="txtPositionName" runat="server" />
    <asp:TextBox id="txtEvent" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="__doPostBack('lbRefresh', ''); return false;" />
    <input type="hidden" id="hdDate" runat="server" /> <kdweb:DatePicker id="dpDate" for="hdDate"></kdweb:DatePicker>
    <input type="hidden" id="hdDate1" runat="server" /> <kdweb:DatePicker id="dpDate1" for="hdDate1"></kdweb:DatePicker>
    <asp:TextBox id="txtPerson" runat="server" />
    <script type="text/javascript">var m_dictReturn; <asp:Literal id="ltscript" runat="server" />
      if (typeof m_dictReturn == "string" && window.opener) opener.f_search(m_dictReturn);</script>
    <asp:LinkButton id="lbRefresh" runat="server" />
  </form>
</body>
</html>
