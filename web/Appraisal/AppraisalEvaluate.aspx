<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.AppraisalEvaluate" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalEvaluate</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdPeriodSummaryData" runat="server" />
    <input type="hidden" id="hdObjectSummaryChangeXML" runat="server" />
    <input type="hidden" id="hdAppraiseLevel" runat="server" />
    <asp:Table id="tbInfo" runat="server" />
    <asp:Panel id="EditInfo" runat="server" />
    <erp:KDTabStrip id="KDTabStrip1" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
  </form>
</body>
</html>
