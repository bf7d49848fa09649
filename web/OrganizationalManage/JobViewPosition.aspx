<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.JobViewPosition" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>JobViewPosition</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddlJobCategory" runat="server" />
    <asp:DropDownList id="ddlJob" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="fullName" />
      </Columns>
    </kd:KDGrid>
    <asp:TextBox id="txtUnitName" runat="server" />
  </form>
</body>
</html>
