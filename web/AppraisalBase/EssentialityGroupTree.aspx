<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.AppraisalBase.EssentialityGroupTree" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EssentialityGroupTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
  </form>
</body>
</html>
