<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.UserGroupAddPositionMember" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UserGroupAddPositionMember</title>
  <script type="text/javascript">
    // PositionTree's 确定: the post to add to the group (its name shown, its key in hdPositionValue).
    function f_setPosition(id, name) { document.getElementById("txtPosition").value = name; document.getElementById("hdPositionValue").value = id; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" OnClientClick="window.close(); return false;" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:DropDownList id="drdFrameworkList" runat="server" />
    <asp:TextBox id="txtPosition" runat="server" /> <a href="../OrganizationalManage/PositionTree.aspx" onclick="window.open(this.href); return false;">选择职位</a>
    <input type="hidden" id="hdPositionValue" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:DropDownList id="drdDepartmentList" runat="server" />
  </form>
</body>
</html>
