<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveCopy" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveCopy</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:ImageButton id="imgBtnRight" runat="server" />
    <asp:ImageButton id="imgBtnLeft" runat="server" />
    <asp:ImageButton id="imgBtnAllRight" runat="server" />
    <asp:ImageButton id="imgBtnAllLeft" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:ListBox id="lbxPerformers" runat="server" />
    <script type="text/javascript">
      // 确定前提示：所复制的目标中引用了计算公式的（行的 FormulaName），问是否照复制（推断的提示文字）
      function alertFormula() {
        var names = [].filter.call(document.querySelectorAll('#dgItemList tr[FormulaName]'), function (r) { return r.getAttribute('FormulaName') != ''; })
          .map(function (r) { return r.getAttribute('FormulaName'); });
        return names.length == 0 || confirm('所选目标引用了计算公式（' + names.join('，') + '），确定复制吗？');
      }
      // 待选的考核对象：所选的项由 imgBtnRight 移入右侧，选择本身无需另做什么
      function selectPerformer() { }
    </script>
    <asp:ListBox id="lbxSelectedPerformers" runat="server" />
    <asp:DropDownList id="ddlSolutions" runat="server" />
    <asp:DropDownList id="ddlPeriods" runat="server" />
    <input type="hidden" id="hdType" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:RadioButtonList id="rbnObjectiveCopyMode" runat="server" />
    <asp:Label id="lblSelectTitle1" runat="server" />
    <asp:Label id="lblSelectTitle2" runat="server" />
  </form>
</body>
</html>
