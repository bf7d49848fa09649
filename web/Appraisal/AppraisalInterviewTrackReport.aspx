<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalInterviewTrackReport" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalInterviewTrackReport</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <input type="hidden" id="hdType" runat="server" />
    <a href="../Public/ReportFilter.aspx?Type=AppraisalInterviewTrackReport&amp;path=../Appraisal/AppraisalInterviewTrackReport.aspx%3Fstatus%3D<%= Server.UrlEncode(Request["status"]) %>">过滤</a>
  </form>
</body>
</html>
