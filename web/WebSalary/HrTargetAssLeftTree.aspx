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
    <script>document.onclick = function (e) { var n = e.target.closest('label[CID]'); if (n) document.getElementById('txtCategoryID').value = n.getAttribute('CID'); };
      function setRelease(s) { document.getElementById('txtReleaseStatus').value = s; __doPostBack('lbReleaseStatus', ''); }</script>
    <a href="../SysManage/HrAddTargetAllocatedSchema.aspx" target="_blank">新增</a>
    <a href="#" onclick="window.open('../SysManage/HrTargetAllocatedSchemaModify.aspx?Category_ID=' + document.getElementById('txtCategoryID').value, '_blank')">修改</a>
    <a href="#" onclick="setRelease(1)">发布</a>
    <a href="#" onclick="setRelease(0)">取消发布</a>
  </form>
</body>
</html>
