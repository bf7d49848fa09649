<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.RCManage.Recommend" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>Recommend</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgOk" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
    <input type="hidden" id="hdOrgUnitID" runat="server" />
    <input type="hidden" id="hdPositionID" runat="server" />
    <asp:LinkButton id="lbAction" runat="server" />
    <asp:TextBox id="OrgUnitID" runat="server" />
    <asp:TextBox id="PositionID" runat="server" />
    <a href="#" onclick="window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b'); return false;">选择组织单元</a>
    <a href="#" onclick="window.open('../OrganizationalManage/PositionTree.aspx'); return false;">选择职位</a>
    <script type="text/javascript">
      // The unit tree's 确定 hands "name~id~code~category", the position tree's "Position,name,id": the unit or post recommended to
      function f_setUnit(node) { var n = node.split("~"); if (!n[1]) return; document.getElementById("hdOrgUnitID").value = n[1]; document.getElementById("OrgUnitID").value = n[0]; }
      function f_setPosition(id, name) {
        document.getElementById("hdPositionID").value = id;
        document.getElementById("PositionID").value = name;
      }
    </script>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
