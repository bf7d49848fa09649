<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.SelectDataTable" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SelectDataTable</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script type="text/javascript">
      // 确定：勾选的表与所列的字段（首列为 ID）以"表ID,…|字段ID,…"交回打开它的查询页
      function f_return() {
        var t = [], f = [], rows = document.getElementById("dgTable").rows;
        for (var i = 1; i < rows.length; i++) { var c = rows[i].querySelector("input[type=checkbox]"); if (c && c.checked) t.push(rows[i].cells[0].innerText); }
        rows = document.getElementById("dgField").rows;
        for (var i = 1; i < rows.length; i++) f.push(rows[i].cells[0].innerText);
        opener.f_setTables(t.join(",") + "|" + f.join(","));
        window.close();
      }
    </script>
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="f_return(); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:DataGrid id="dgTable" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ID" />
        <asp:TemplateColumn><ItemTemplate><asp:CheckBox id="chkt" runat="server" onclick="__doPostBack('lbtbcheck', '')" /></ItemTemplate></asp:TemplateColumn>

        <asp:BoundColumn DataField="Name" />
      </Columns>
    </asp:DataGrid>
    <asp:DataGrid id="dgField" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ID" />
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="Name" />
      </Columns>
    </asp:DataGrid>
    <asp:LinkButton id="lbtbcheck" runat="server" />
  </form>
</body>
</html>
