<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.FormulaManage.FormulaList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>FormulaList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
      </Columns>
    </kd:KDGrid>
    <erp:KDErpButton id="btnSure" runat="server" OnClientClick="opener.setFormula(itemid, name); window.close(); return false;" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <script>var itemid = '', name = ''; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; name = e.target.closest('tr').getAttribute('name'); } };</script>
  </form>
</body>
</html>
