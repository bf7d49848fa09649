<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.CompetencyDetailReportAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CompetencyDetailReportAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtPositionName" runat="server" />
    <asp:TextBox id="txtEmployeeName" runat="server" />
    <input type="hidden" id="hdUnitIds" runat="server" />
    <input type="hidden" id="hdPositionIds" runat="server" />
    <input type="hidden" id="hdEmployeeIds" runat="server" />
    <asp:TextBox id="txtCompetencyName" runat="server" />
    <input type="hidden" id="hdCompetencyId" runat="server" />
    <input type="hidden" id="hdradio" runat="server" />
    <asp:DropDownList id="ddlMatch" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
  </form>
</body>
</html>
