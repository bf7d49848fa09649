<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.OrganizationalManage.JobSystemRefPs" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>JobSystemRefPs</title>
  <script type="text/javascript">
    // OrgUnitTree's 确定 ("name~id~code"): the company or group whose job system is taken (txtCompanyName, hdCompanyId).
    function f_setUnit(node) { var n = node.split("~"); document.getElementById("txtCompanyName").value = n[0]; document.getElementById("hdCompanyId").value = n[1]; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDErpButton id="imgBtnSure1" runat="server" />
    <erp:KDErpButton id="imgBtnCancel1" runat="server" />
    <asp:Literal id="ltmsg" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:TextBox id="txtCompanyName" runat="server" /> <a href="javascript:void window.open('OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择</a>
    <input type="hidden" id="hdCompanyId" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtCompanyName" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
