<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.PaperEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PaperEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgCancel" runat="server" />
    <asp:TextBox id="qname" runat="server" />
    <asp:TextBox id="qunitname" runat="server" />
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择部门</a>
    <script type="text/javascript">
      // 组织单元选择（OrgUnitTree 的确定）交回"名称~ID~编码"：试卷部门 ID 入 unitid，名称入 qunitname
      function f_setUnit(node) { var n = node.split("~"); document.getElementById("unitid").value = n[1]; document.getElementById("qunitname").value = n[0]; }
    </script>
    <erp:KDErpButton id="btnOK" runat="server" />
    <input type="hidden" id="unitid" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
