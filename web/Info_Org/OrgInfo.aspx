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
    <input type="text" id="txtEmName" />
    <a href="../HumanManage/FindEmpList.aspx?emname=" target="frmfind" onclick="this.href = this.href.replace(/=[^=]*$/, '=' + encodeURIComponent(txtEmName.value))">查找</a>
    <iframe name="frmfind"></iframe>
  </form>
</body>
</html>
