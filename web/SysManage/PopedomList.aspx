<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.PopedomList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PopedomList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="treeView" runat="server" />
  </form>
</body>
</html>
