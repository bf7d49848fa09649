<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.AppraisalBase.PeriodSummaryPrament" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodSummaryPrament</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <input type="hidden" id="hdSummaryXML" runat="server" />
  </form>
</body>
</html>
