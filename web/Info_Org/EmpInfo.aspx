<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.Info_Org.EmpInfo" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpInfo</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lbSex" runat="server" />
    <asp:Label id="lbJob" runat="server" />
    <asp:Label id="lbDept" runat="server" />
    <asp:Label id="lbWorkDate" runat="server" />
    <asp:Label id="lbEMail" runat="server" />
    <asp:Label id="lbTel" runat="server" />
    <asp:Label id="lbAccount" runat="server" />
    <asp:Image id="imgEmp" runat="server" />
    <asp:Label id="lbName" runat="server" />
  </form>
</body>
</html>
