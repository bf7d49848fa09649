<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.SAUserList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SAUserList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddlAccoutType" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Account" />
        <asp:BoundColumn DataField="Description" />
        <asp:BoundColumn DataField="UnitName" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
