<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionChangingHistory" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionChangingHistory</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="EmployeeName" />
        <asp:BoundColumn DataField="DeptName" />
        <asp:BoundColumn DataField="InDate" />
        <asp:BoundColumn DataField="OutDate" />
        <asp:BoundColumn DataField="Reason" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
