<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.ReserveManage.EmployeeFrameset" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeFrameset</title>
  <script type="text/javascript">
    // The picker returns its node's data: a unit "name~id~code~category", a position "Position,name,id".
    function pick(a, tree, sep, at) {
      var node = window.showModalDialog ? window.showModalDialog(tree) : null;
      if (!node) return false;
      a.href = a.href.replace(/=[^=]*$/, "=" + String(node).split(sep)[at]);
      return true;
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdMultiSearchEmp" runat="server" />
    <input type="hidden" id="hdMultiSearchType" runat="server" />
    <input type="hidden" id="hdFromCEO" runat="server" />
    <input type="hidden" id="hdPermission" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <a href="EmployeeList.aspx?UnitID=" target="frmright" onclick="return pick(this, '../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b', '~', 1)">按组织单元</a>
    <a href="EmployeeList.aspx?PositionID=" target="frmright" onclick="return pick(this, '../OrganizationalManage/PositionTree.aspx', ',', 2)">按可接替职位</a>
    <iframe name="frmright" src="<%= FrmrightUrl %>"></iframe>
  </form>
</body>
</html>
