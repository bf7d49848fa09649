<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeTrainingChangingHistory" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeTrainingChangingHistory</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Subject" />
        <asp:BoundColumn DataField="StartTime" />
        <asp:BoundColumn DataField="Cost" />
        <asp:BoundColumn DataField="Name" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
