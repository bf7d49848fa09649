<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.AccessoryManage" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AccessoryManage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="ContentType" />
        <asp:BoundColumn DataField="CreateDate" />
        <asp:BoundColumn DataField="Filename" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
