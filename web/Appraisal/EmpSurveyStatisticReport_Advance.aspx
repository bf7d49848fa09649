<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.EmpSurveyStatisticReport_Advance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpSurveyStatisticReport_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtOrg" runat="server" />
    <asp:TextBox id="txtEmp" runat="server" />
    <asp:TextBox id="txtQuestionary" runat="server" />
    <asp:Image id="Image2" runat="server" />
    <input type="hidden" id="hdPeriodId" runat="server" />
    <input type="hidden" id="hdOrgId" runat="server" />
    <input type="hidden" id="hdQuestionaryId" runat="server" />
    <asp:TextBox id="txtPeriod" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <a href="EmpSurveySelectPeriod.aspx?selectedUnitIds=<%= hdOrgId.Value %>" target="_blank">选择考核周期</a>
  </form>
</body>
</html>
