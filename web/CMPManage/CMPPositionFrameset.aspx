<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.CMPPositionFrameset" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CMPPositionFrameset</title>
  <script type="text/javascript">
    // 职位树：点击一个职位（节点数据 "Position,名称,ID"），右框列出它的能力素质要求
    function f_tree(frame) {
      frame.contentDocument.onclick = function (e) {
        var a = e.target.closest("a[nodedata^='Position,']");
        if (a) { e.preventDefault(); frames["frmright"].location = "PositionCompetencyList.aspx?positionId=" + a.getAttribute("nodedata").split(",")[2]; }
      };
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <iframe name="<%= TreeviewName %>" src="../OrganizationalManage/PositionTree.aspx" onload="f_tree(this)"></iframe>
    <iframe name="frmright" src="<%= FrmrightUrl %>"></iframe>
  </form>
</body>
</html>
