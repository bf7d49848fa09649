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
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDErpButton id="imgBtnSave" runat="server" />
    <erp:KDErpButton id="btnResubmit" runat="server" />
    <erp:KDErpButton id="btnTerminate" runat="server" />
    <erp:KDErpButton id="imgBtnSaveAndSubmit" runat="server" />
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
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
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
  </form>
</body>
</html>
