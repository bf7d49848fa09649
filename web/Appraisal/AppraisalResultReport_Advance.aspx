<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalResultReport_Advance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalResultReport_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtUnitName" runat="server" />
    <input type="hidden" id="hdunitid" runat="server" />
    <asp:TextBox id="txtPerformer" runat="server" />
    <input type="hidden" id="hdPerformerId" runat="server" />
    <asp:TextBox id="txtPeriodSolutionName" runat="server" />
    <input type="hidden" id="hdPeriodId" runat="server" />
    <a href="HistoryPeriodSelect.aspx?Permission=AppraisalResultReport&amp;reportType=menu&amp;examType=0" target="_blank">选择考核周期</a>
  </form>
</body>
</html>
