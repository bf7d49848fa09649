<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.OrganizationalManage.EmployeePositionDescription" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeePositionDescription</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lbEmName" runat="server" />
    <asp:Label id="lbUpPosition" runat="server" />
    <asp:Label id="lbUp" runat="server" />
    <asp:Label id="lbCreateDate" runat="server" />
    <asp:Label id="lbPurpose" runat="server" />
    <asp:Label id="lbEmSex" runat="server" />
    <asp:Label id="lbEmAge" runat="server" />
    <asp:Label id="lbEmGrade" runat="server" />
    <asp:Label id="lbSubcnt" runat="server" />
    <asp:Label id="lbEmPosition" runat="server" />
    <asp:Label id="lbJob" runat="server" />
    <asp:Label id="lbDesc" runat="server" />
    <asp:Label id="lbResponsibility" runat="server" />
    <asp:Repeater id="rtSkills" runat="server" />
  </form>
</body>
</html>
