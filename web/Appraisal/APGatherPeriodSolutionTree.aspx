<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.APGatherPeriodSolutionTree" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>APGatherPeriodSolutionTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="ltscript" runat="server" />
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <input type="hidden" id="periodID" runat="server" />
    <input type="hidden" id="FromGroupID" runat="server" />
  </form>
</body>
</html>
