<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalResult_HistoryQuestionary_View" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalResult_HistoryQuestionary_View</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="ImageClose" runat="server" />
    <asp:Table id="tbContent" runat="server" />
    <asp:TextBox id="tbSummary" runat="server" />
    <asp:Label id="lbTitle" runat="server" />
  </form>
</body>
</html>
