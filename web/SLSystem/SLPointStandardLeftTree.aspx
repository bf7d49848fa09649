<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLPointStandardLeftTree" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLPointStandardLeftTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="treeview" runat="server" />
  </form>
</body>
</html>
