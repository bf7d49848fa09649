<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.HumanManage.FindEmpList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>FindEmpList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
      </Columns>
    </kd:KDGrid>
    <asp:Literal id="ltwinload" runat="server" />
    <asp:Literal id="lbPsMsg" runat="server" />
    <script type="text/javascript">
      // A row clicked (its itemid) opens that employee in the organisation page beside this list.
      document.onclick = function (e) { var row = e.target.closest("[itemid]"); if (!row) return; var selectedid = row.getAttribute("itemid"); <asp:Literal id="ltscript" runat="server" /> };
    </script>
  </form>
</body>
</html>
