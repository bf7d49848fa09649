<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PeriodKPICategoryDetail" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodKPICategoryDetail</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lknSave" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="f_addKPIs(); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <script type="text/javascript">
      // 所点的指标行（行带 itemid），再点取消；确定把它们的 ID，各带一个 ","，交给 lknSave
      document.addEventListener("click", function (e) { var r = e.target.closest && e.target.closest("tr[itemid]"); if (r) r.classList.toggle("chosen"); });
      function f_addKPIs() {
        document.getElementById("hdKPIIds").value = [].map.call(document.querySelectorAll("tr.chosen[itemid]"), function (r) { return r.getAttribute("itemid") + ","; }).join("");
        __doPostBack("lknSave", "");
      }
    </script>
    <style>tr.chosen { background: #fae9b0; }</style>
    <asp:TextBox id="txtComment" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtWeight" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <input type="hidden" id="hdKPIIds" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
