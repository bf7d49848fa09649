<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.EmployeeSolutionsAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeSolutionsAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:RadioButton id="RadioButton1" runat="server" />
    <input type="radio" id="rbSolution" runat="server" />
    <input type="radio" id="rbEmployee" runat="server" />
    <input type="hidden" id="hdSolutionId" runat="server" />
    <input type="hidden" id="hdPositionId" runat="server" />
    <input type="hidden" id="hdEmployeeId" runat="server" />
    <asp:TextBox id="txtOrg" runat="server" />
    <asp:TextBox id="txtSolution" runat="server" />
    <asp:DropDownList id="ddlPeriod" runat="server" />
    <asp:TextBox id="txtPosition" runat="server" />
    <asp:TextBox id="txtEmployee" runat="server" />
    <input type="radio" id="chkPosition" runat="server" />
    <input type="radio" id="chkEmployee" runat="server" />
    <input type="hidden" id="hdOrgId" runat="server" />
    <input type="hidden" id="hdOrgCode" runat="server" />
    <input type="hidden" id="hdReportType" runat="server" />
    <input type="hidden" id="hdType" runat="server" />
    <input type="hidden" id="hdPeriod" runat="server" />
    <asp:RadioButton id="RadioButton2" runat="server" />
  </form>
</body>
</html>
