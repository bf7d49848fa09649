<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.SystemAdminAccountList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SystemAdminAccountList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddlAccoutType" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" />
  </form>
</body>
</html>
