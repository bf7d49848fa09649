<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.EmpSurveyReport_Advance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpSurveyReport_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtOrg" runat="server" />
    <asp:TextBox id="txtEmp" runat="server" />
    <asp:Image id="Image2" runat="server" />
    <input type="hidden" id="hdPeriodId" runat="server" />
    <input type="hidden" id="hdOrgId" runat="server" />
    <asp:LinkButton id="lbtPeriodSelected" runat="server" />
    <input type="hidden" id="hdRole" runat="server" />
    <asp:TextBox id="txtRole" runat="server" />
    <asp:TextBox id="txtPeriod" runat="server" />
    <asp:CheckBox id="chkOnlyShowTotal" runat="server" />
    <input type="hidden" id="hdOnlyShowTotal" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <a href="EmpSurveySelectPeriod.aspx?selectedUnitIds=<%= hdOrgId.Value %>" target="_blank">选择考核周期</a>
    <a href="javascript:window.open('../Trees/PeriodSurveyRole.aspx?periodid=' + document.getElementById('hdPeriodId').value)">选择评价关系</a>
  </form>
</body>
</html>
