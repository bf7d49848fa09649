<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppealMaintain" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppealMaintain</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <erp:KDErpButton id="imgBtnSave" runat="server" OnClientClick="f_save('0'); return false;" />
    <erp:KDErpButton id="btnResubmit" runat="server" OnClientClick="f_save('1'); return false;" />
    <erp:KDErpButton id="btnTerminate" runat="server" />
    <erp:KDErpButton id="imgBtnSaveAndSubmit" runat="server" OnClientClick="__doPostBack('lbSaveAndSubmit', ''); return false;" />
    <kd:KDGrid id="dgObjectiveList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgAppraisalResultList" runat="server" AutoGenerateColumns="false">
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
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgFlowInforList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript">
      // 保存（hdIsReSubmit 为 0）与重新提交（为 1）都经 lbSave 保存申诉；重新提交保存后由 f_resubmit 再把申诉提交到流程（lbSaveAndSubmit）
      function f_save(isReSubmit) { document.getElementById('hdIsReSubmit').value = isReSubmit; __doPostBack('lbSave', ''); }
      function f_resubmit() { __doPostBack('lbSaveAndSubmit', ''); }
    </script>
    <asp:TextBox id="txtEmpName" runat="server" />
    <asp:TextBox id="txtPositionName" runat="server" />
    <asp:Panel id="pnlEmp" runat="server" />
    <asp:Panel id="pnlUnit" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <asp:TextBox id="txtUnitPrincipal" runat="server" />
    <asp:TextBox id="txtUnitFullName" runat="server" />
    <asp:TextBox id="txtEvent" runat="server" />
    <asp:TextBox id="txtReason" runat="server" />
    <asp:TextBox id="txtAdvice" runat="server" />
    <input type="hidden" id="hdAppealDateTimeEmp" runat="server" />
    <input type="hidden" id="hdAppealDateTimeUnit" runat="server" />
    <input type="hidden" id="hdAppeadRecordId" runat="server" />
    <input type="hidden" id="hdIsReSubmit" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:LinkButton id="lbSaveAndSubmit" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
