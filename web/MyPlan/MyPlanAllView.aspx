<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.MyPlanAllView" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MyPlanAllView</title>
</head>
<body>
  <form id="Form1" runat="server">
    <iframe name="frmPlan" src="MyPlanAllViewFrame.aspx?EmpID=<%= ViewState["EmpId"] %>&amp;curPeriodID=<%= ViewState["curPeriodID"] %>&amp;perPeriodID=<%= ViewState["perPeriodID"] %>&amp;StartDate=<%= ViewState["curDate"] %>"></iframe>
  </form>
</body>
</html>
