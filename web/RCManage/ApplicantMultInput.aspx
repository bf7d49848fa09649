<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ApplicantMultInput" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ApplicantMultInput</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbsave" runat="server" />
    <hr:OrganizationalSingletonInputControl id="singletoninput" runat="server" />
    <hr:OrganizationalSingletonInputControl id="Employeesingletoninputcontrol1" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="#" onclick="window.open('ApplicantMultInputEdit.aspx' + location.search)">新增</a>
    <a href="ApplicantExportMulti.aspx?tableId=<%= tableid %>" target="_blank">导出模板</a>
    <a href="ApplicantImportMulti.aspx" target="_blank">导入</a>
  </form>
</body>
</html>
