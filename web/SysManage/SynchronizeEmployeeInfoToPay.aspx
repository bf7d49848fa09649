<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.SynchronizeEmployeeInfoToPay" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SynchronizeEmployeeInfoToPay</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:CheckBox id="cbxAddUnit" runat="server" />
    <asp:CheckBox id="cbxModifyUnit" runat="server" />
    <asp:CheckBox id="cbxDeleteUnit" runat="server" />
    <asp:CheckBox id="cbxAddEmployee" runat="server" />
    <asp:CheckBox id="cbxModifyEmployee" runat="server" />
    <asp:CheckBox id="cbxDeleteEmployee" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
  </form>
</body>
</html>
