<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.Info_Org.OrgInfo" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>OrgInfo</title>
</head>
<body>
  <form id="Form1" runat="server">
    <ie:TreeView id="treeveiw" runat="server" />
  </form>
</body>
</html>
