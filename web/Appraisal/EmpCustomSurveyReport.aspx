<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.EmpCustomSurveyReport" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpCustomSurveyReport</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <input type="hidden" id="hdID" runat="server" />
    <asp:LinkButton id="lkbCancelRight" runat="server" />
    <a href="../Public/ReportFilter.aspx?Type=EmpCustomSurveyReport&amp;path=../Appraisal/EmpCustomSurveyReport.aspx">过滤</a>
  </form>
</body>
</html>
