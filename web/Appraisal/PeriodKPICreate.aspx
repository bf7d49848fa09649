<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PeriodKPICreate" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodKPICreate</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><asp:Image id="img" runat="server" /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="CategoryName" />
        <asp:BoundColumn DataField="Content" />
        <asp:BoundColumn DataField="Standard" />
        <asp:TemplateColumn><ItemTemplate><asp:HyperLink id="hplLevel" runat="server" Text='<%# Eval("FLevel") %>' /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lknSave" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:ImageButton id="imgBtnSure" runat="server" AlternateText="确定" OnClientClick="f_save(); return false;" />
    <input type="hidden" id="hdCodes" runat="server" />
    <input type="hidden" id="hdContents" runat="server" />
    <input type="hidden" id="hdParentIDs" runat="server" />
    <input type="hidden" id="hdKpiIDs" runat="server" />
    <input type="hidden" id="hdLevels" runat="server" />
    <asp:TextBox id="txtComment" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtWeight" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <script type="text/javascript">
      // 所点的指标行（KDGrid 的行带 itemid 即指标 ID，及 code、content、parentID、level），再点取消；确定以“,”连 ID、“~”连其余，由 lknSave 引用
      document.onclick = function (e) { var r = e.target.closest("tr[itemid]"); if (r) r.classList.toggle("chosen"); };
      function f_save() {
        var rows = document.querySelectorAll("tr.chosen"), f = { hdKpiIDs: "itemid", hdCodes: "code", hdContents: "content", hdParentIDs: "parentID", hdLevels: "level" };
        if (rows.length == 0) return;
        for (var h in f) document.getElementById(h).value = Array.prototype.map.call(rows, function (r) { return r.getAttribute(f[h]); }).join(h == "hdKpiIDs" ? "," : "~");
        __doPostBack("lknSave", "");
      }
      // 引用了指标后交回打开本页的窗口（推断）
      function SetParentReturnValue(v) { m_dictReturn = v; }
      var m_dictReturn = null;
      <asp:Literal id="ltscript" runat="server" />
    </script>
    <style>tr.chosen { background: #fae9b0; }</style>
  </form>
</body>
</html>
