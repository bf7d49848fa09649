<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ActualDetailAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ActualDetailAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtUnitName" runat="server" />
    <input type="hidden" id="hdUnitId" runat="server" />
    <asp:TextBox id="txtActualPeriod" runat="server" />
    <asp:TextBox id="txtBusiType" runat="server" />
    <input type="hidden" id="hdActualPeriod" runat="server" />
    <input type="hidden" id="hdBusi" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <a href="ActualPeriodSelect.aspx" target="_blank">选择业务统计期间</a>
    <a href="BusiTypeSelect.aspx?Permission=actual&amp;examType=<%= Request["ExamType"] %>" target="_blank">选择业务类别</a>
  </form>
</body>
</html>
