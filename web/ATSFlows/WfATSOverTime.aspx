<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.ATSFlows.WfATSOverTime" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfATSOverTime</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    开始日期 <input type="hidden" id="hdBeginDate" runat="server" />
    <kdweb:DatePicker id="dpBeginDate" for="hdBeginDate"></kdweb:DatePicker>
    结束日期 <input type="hidden" id="hdEndDate" runat="server" />
    <kdweb:DatePicker id="dpEndDate" for="hdEndDate"></kdweb:DatePicker>
    <asp:LinkButton id="lbSure" runat="server" />
    <input type="hidden" id="hdIsSubmit" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" />
      // 查询条件"开始日期,结束日期,职员ID"交回打开本页的明细记录页面
      if (typeof m_dictReturn == "string" && window.opener && opener.f_filter) opener.f_filter(m_dictReturn);</script>
    <erp:KDErpButton id="btnOK" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <erp:KDErpButton id="imgCancel" runat="server" OnClientClick="window.close(); return false;" />
  </form>
</body>
</html>
