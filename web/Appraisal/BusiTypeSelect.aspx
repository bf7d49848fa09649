<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.BusiTypeSelect" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BusiTypeSelect</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="if (row) { opener.f_setBusiType(row.getAttribute('itemid'), row.getAttribute('name')); window.close(); } return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="Description" />
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript">
      // 所点的业务类别行（itemid 即类别 ID、name 即名称），确定交给打开本页的页面的 f_setBusiType
      var row = null;
      document.onclick = function (e) { var r = e.target.closest("tr[itemid]"); if (r) row = r; };
    </script>
  </form>
</body>
</html>
