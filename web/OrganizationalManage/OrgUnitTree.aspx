<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.OrgUnitTree" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>OrgUnitTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn1" runat="server" OnClientClick="var a = document.querySelector('a.selected[nodedata]'); if (a) { window.returnValue = a.getAttribute('nodedata'); if (opener) opener.f_setUnit(returnValue); window.close(); } return false;" />
    <erp:KDErpButton id="imgBtn2" runat="server" OnClientClick="window.close(); return false;" />
    <ie:TreeView id="treeveiw" runat="server" />
  </form>
</body>
</html>
