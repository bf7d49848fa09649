<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ContractMain" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractMain</title>
  <script type="text/javascript">
    // 选中的合同类别：点击树上的节点（CID 为类别的 FItemID，Tag 为"ContractCategory~FNumber~FIsFixed"）
    var node = null;
    document.onclick = function (e) { var l = e.target.closest("label[CID]"); if (l) node = l; };
    function f_id() { return node && node.getAttribute("CID") != "treeroot" ? node.getAttribute("CID") : ""; }
    function f_number() { return f_id() ? node.getAttribute("Tag").split("~")[1] : ""; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDTreeView id="treeview" runat="server" />
    <a href="javascript:window.open('ContractCategoryForm.aspx?Mode=Add&ParentNumber=' + f_number())">新增类别</a>
    <a href="javascript:window.open('ContractCategoryForm.aspx?Mode=Edit&ItemID=' + f_id())">修改类别</a>
    <a href="javascript:window.open('ContractCategoryDelete.aspx?ItemsID=' + f_id())">删除类别</a>
    <a href="javascript:window.open('ContractTypeOwners.aspx?ItemID=' + f_id())">拥有者</a>
    <a href="javascript:location.reload()">刷新</a>
    <a href="ContractOfEmployeesManage.aspx?Type=HTGL" target="frmright">职员合同管理表</a>
    <a href="EmploymentContractQuery.aspx" target="frmright">劳动合同速查</a>


    <iframe name="frmright" src="ContractInfoManage.aspx?FNumber="></iframe>
  </form>
</body>
</html>
