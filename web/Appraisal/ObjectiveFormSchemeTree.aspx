<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.ObjectiveFormSchemeTree" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveFormSchemeTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FCode" />
        <asp:BoundColumn DataField="FName" />
        <asp:BoundColumn DataField="FRemark" />
      </Columns>
    </kd:KDGrid>
    <erp:KDErpButton id="btnSure" runat="server" OnClientClick="if (row) { opener.f_setFormScheme(row.getAttribute('itemid'), row.getAttribute('name')); window.close(); } return false;" />
    <erp:KDErpButton id="btnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <script type="text/javascript">
      // 所点的方案行（KDGrid 的行带 itemid 与 name）
      var row = null;
      document.onclick = function (e) { var r = e.target.closest("tr[itemid]"); if (r) row = r; };
    </script>
  </form>
</body>
</html>
