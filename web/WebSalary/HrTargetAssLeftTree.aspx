<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.WebSalary.HrTargetAssLeftTree" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HrTargetAssLeftTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <asp:LinkButton id="lbDeleteCategory" runat="server" />
    <asp:LinkButton id="lbReleaseStatus" runat="server" />
    <input type="hidden" id="txtCategoryID" runat="server" />
    <input type="hidden" id="txtReleaseStatus" runat="server" />
  </form>
</body>
</html>
