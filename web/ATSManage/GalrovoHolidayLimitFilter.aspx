<%@ Page Language="C#" Inherits="ZalleRia.ATSManage.GalrovoHolidayLimitFilter" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>GalrovoHolidayLimitFilter</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script><asp:Literal id="ltscript" runat="server" />
      // 查询条件交回打开本页的记录页面
      if (typeof m_dictReturn == "string" && window.opener && opener.f_filter) opener.f_filter(m_dictReturn);</script>
    <asp:TextBox id="txtBeginYear" runat="server" />
    <asp:DropDownList id="ddlBeginPeriod" runat="server" />
    <asp:TextBox id="txtEndYear" runat="server" />
    <asp:DropDownList id="ddlEndPeriod" runat="server" />
    <asp:CheckBox id="chkEnable" runat="server" />
    <asp:CheckBox id="chkDisable" runat="server" />
    <asp:CheckBox id="chkCarryed" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <input type="hidden" id="hdIsSubmit" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <erp:KDErpButton id="imgCancel" runat="server" OnClientClick="window.close(); return false;" />
  </form>
</body>
</html>
