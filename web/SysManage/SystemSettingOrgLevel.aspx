<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.SystemSettingOrgLevel" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SystemSettingOrgLevel</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbsave" runat="server" />
    <kd:KDTreeView id="kdtreeview" runat="server" />
  </form>
</body>
</html>
