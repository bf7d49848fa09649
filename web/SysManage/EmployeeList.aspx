<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.EmployeeList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lb_emp" runat="server" />
    <input type="hidden" id="rightID" runat="server" />
    <input type="hidden" id="typeName" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="account" />
        <asp:BoundColumn DataField="empName" />
        <asp:BoundColumn DataField="PosName" />
        <asp:BoundColumn DataField="fullname" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
