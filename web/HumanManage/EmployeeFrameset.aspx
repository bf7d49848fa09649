<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeFrameset" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeFrameset</title>
  <script type="text/javascript">
    // 组织单元树（基本架构）：点击一个单元，右框列出它的职员
    function f_tree(frame) {
      frame.contentDocument.onclick = function (e) {
        var a = e.target.closest("a[nodeid]");
        if (a) { e.preventDefault(); frames["frmright"].location = "EmployeeList.aspx?UnitID=" + a.getAttribute("nodeid"); }
      };
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdMultiSearchResults" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="javascript:window.open('InfoBatchSearch.aspx')">高级查询</a>
    <iframe name="frmleft" src="../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b" onload="f_tree(this)"></iframe>
    <iframe name="frmright" src="<%= FrmrightUrl %>"></iframe>

  </form>
</body>
</html>
