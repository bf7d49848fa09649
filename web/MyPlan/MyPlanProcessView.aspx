<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.MyPlanProcessView" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MyPlanProcessView</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
    <input type="hidden" id="inProcessManage" runat="server" />
    <input type="hidden" id="inQueryReport" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <asp:LinkButton id="lbBack" runat="server" />
    <a href="../Appraisal/MyPlanViewReport.aspx" target="_blank">过滤</a>
  </form>
</body>
</html>
