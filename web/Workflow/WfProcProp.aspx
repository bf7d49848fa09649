<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfProcProp" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProcProp</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDTabStrip id="tsHoriz" runat="server">
      <ie:Tab /><ie:Tab /><ie:Tab /><ie:Tab /><ie:Tab /><ie:Tab /><ie:Tab /><ie:Tab /><ie:Tab />
    </erp:KDTabStrip>
    <ie:MultiPage id="mpHoriz" runat="server" />
    <asp:Panel id="Panel1" runat="server">
      <asp:Label id="lblCode" runat="server" /><erp:KDTextBox id="txtCode" runat="server" />
      <asp:Label id="lblName" runat="server" /><erp:KDTextBox id="txtName" runat="server" />
      <asp:Label id="lblDescription" runat="server" /><erp:KDTextBox id="txtDescription" runat="server" />
      <asp:Label id="lblValidFrom" runat="server" /><erp:KDDatePicker id="dtpValidFrom" runat="server" /><erp:KDTextBox id="txtValidFrom" runat="server" />
      <asp:Label id="lblValidTo" runat="server" /><erp:KDDatePicker id="dtpValidTo" runat="server" /><erp:KDTextBox id="txtValidTo" runat="server" />
      <asp:Label id="lblPublishStatus" runat="server" /><erp:KDTextBox id="txtPublishStatus" runat="server" />
      <asp:Label id="lblPriority" runat="server" /><erp:KDDropDownList id="ddlPriority" runat="server" /><erp:KDTextBox id="txtPriority" runat="server" />
      <asp:Label id="lblWorkingTime" runat="server" /><erp:KDUpDown id="udWorkingTime" runat="server" /><erp:KDTextBox id="txtWorkingTime" runat="server" />
      <asp:Label id="lblWaitingTime" runat="server" /><erp:KDUpDown id="udWaitingTime" runat="server" /><erp:KDTextBox id="txtWaitingTime" runat="server" />
      <asp:Label id="lblDuration" runat="server" /><erp:KDUpDown id="udDuration" runat="server" /><erp:KDTextBox id="txtDuration" runat="server" />
      <asp:Label id="lblTimeUnit" runat="server" /><erp:KDDropDownList id="ddlTimeUnit" runat="server" /><erp:KDDropDownList id="cboTimeUnit" runat="server" />
      <asp:Label id="lblCost" runat="server" /><erp:KDFloatMask id="fltCost" runat="server" /><erp:KDTextBox id="txtCost" runat="server" />
      <asp:Label id="lblBusiType" runat="server" /><erp:KDDropDownList id="ddlBusiType" runat="server" />
      <asp:DropDownList id="ddlBusiBill" runat="server" />
      <asp:Label id="lblProcManager" runat="server" /><asp:TextBox id="txtProcManager" runat="server" />
      <asp:Label id="lblProcessBuilder" runat="server" /><erp:KDTextBox id="txtProcessBuilder" runat="server" />
      <asp:Label id="lblVersion" runat="server" /><erp:KDTextBox id="txtVersionId" runat="server" />
      <erp:KDTextBox id="txtType" runat="server" />
      <erp:KDTextBox id="txtComment" runat="server" />
      <erp:KDTextBox id="TextBox7" runat="server" />
      <erp:KDTextBox id="TextBox8" runat="server" />
      <erp:KDTextBox id="txtResponsibles" runat="server" />
      <erp:KDTextBox id="txtPackage" runat="server" />
      <erp:KDDropDownList id="cmbForm" runat="server" />
      <erp:KDTextBox id="txtParticipantType" runat="server" />
      <erp:KDTextBox id="txtParticipant" runat="server" />
      <asp:Label id="lblTransException" runat="server" /><erp:KDDropDownList id="ddlExceptionPerson" runat="server" />
      <asp:Label id="lblVariable" runat="server" />
      <erp:KDIcon id="KDIconAddProcessVariable" runat="server" /><erp:KDIcon id="KDIconDeleteProcessVariable" runat="server" />
      <erp:KDXGrid id="gridVar" runat="server">
        <erp:Header><erp:HeaderColumn /><erp:HeaderColumn /><erp:HeaderColumn /><erp:HeaderColumn /><erp:HeaderColumn /></erp:Header>
      </erp:KDXGrid>
      <asp:Label id="lblDataInput" runat="server" />
      <erp:KDIcon id="KDIconAddProcessInParameter" runat="server" /><erp:KDIcon id="KDIconDeleteProcessInParameter" runat="server" />
      <erp:KDXGrid id="xgdDataInput" runat="server">
        <erp:Header><erp:HeaderColumn /><erp:HeaderColumn /></erp:Header>
      </erp:KDXGrid>
      <asp:Label id="lblDataOutput" runat="server" />
      <erp:KDIcon id="KDIconAddProcessOutParameter" runat="server" /><erp:KDIcon id="KDIconDeleteProcessOutParameter" runat="server" />
      <erp:KDXGrid id="xgdDataOutput" runat="server">
        <erp:Header><erp:HeaderColumn /><erp:HeaderColumn /></erp:Header>
      </erp:KDXGrid>
    </asp:Panel>
    <input type="hidden" id="Hidden1" runat="server" />
    <erp:KDErpButton id="btnCyc" runat="server" OnClientClick="window.open('WfCycDefine.aspx'); return false;" />
    <erp:KDErpButton id="btnVarSave" runat="server" />
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <a href="#" onclick="window.open('SysDataTree.aspx'); return false;">系统数据</a>
    <a href="#" onclick="window.open('BObjectFrame.aspx'); return false;">业务对象</a>
  </form>
</body>
</html>
