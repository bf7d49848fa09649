<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfActProp" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfActProp</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lblType" runat="server" />
    <asp:Label id="lblPriority" runat="server" />
    <asp:Label id="lblLimit" runat="server" />
    <asp:Label id="lblWorkingTime" runat="server" />
    <asp:Label id="lblWaitingTime" runat="server" />
    <asp:Label id="lblDeadLine" runat="server" />
    <erp:KDDropDownList id="ddlPriority" runat="server" />
    <asp:Label id="lblCost" runat="server" />
    <asp:Label id="lblComment" runat="server" />
    <asp:Label id="lblDocumentation" runat="server" />
    <asp:Label id="lblName" runat="server" />
    <erp:KDTabStrip id="tbsSelect" runat="server">
      <ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab />
    </erp:KDTabStrip>
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDTextBox id="txtComment" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <asp:Label id="lblProcPara" runat="server" />
    <erp:KDErpButton id="btnVariableSave" runat="server" />
    <erp:KDXGrid id="gridVar" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <asp:Label id="lblTaskSelectList" runat="server" />
    <erp:KDTextBox id="txtTaskList" runat="server" />
    <erp:KDXGrid id="xdgParameters" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <erp:KDXGrid id="xdgProcessVariable" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <erp:KDXGrid id="xdgParticipants" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <asp:Label id="lblJoinCond" runat="server" />
    <asp:Label id="lblSplitCond" runat="server" />
    <erp:KDXGrid id="xdgMessageOutput" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <asp:Label id="lblReturn" runat="server" />
    <asp:Label id="lblMessageOption" runat="server" />
    <asp:Label id="lblMessageDef" runat="server" />
    <erp:KDDropDownList id="ddlSelect" runat="server" />
    <erp:KDSortedRadioButtonList id="rdnReturn" runat="server">
      <asp:ListItem Value="0" />
      <asp:ListItem Value="1" />
      <asp:ListItem Value="2" />
      <asp:ListItem Value="3" />
    </erp:KDSortedRadioButtonList>
    <erp:KDSortedRadioButtonList id="rdnOrgUnitOption" runat="server">
      <asp:ListItem Value="0" />
      <asp:ListItem Value="1" />
      <asp:ListItem Value="2" />
    </erp:KDSortedRadioButtonList>
    <erp:KDSortedRadioButtonList id="rdnMessage" runat="server">
      <asp:ListItem Value="0" />
      <asp:ListItem Value="1" />
      <asp:ListItem Value="2" />
      <asp:ListItem Value="3" />
      <asp:ListItem Value="4" />
    </erp:KDSortedRadioButtonList>
    <erp:KDF7Selector id="KDF7SelectorTask" runat="server" />
    <erp:KDTextBox id="txtName" runat="server" />
    <erp:KDTextBox id="txtType" runat="server" />
    <erp:KDUpDown id="updLimit" runat="server" />
    <erp:KDUpDown id="updWorkingTime" runat="server" />
    <erp:KDUpDown id="updWaitingTime" runat="server" />
    <erp:KDUpDown id="updDeadLine" runat="server" />
    <erp:KDUpDown id="updCost" runat="server" />
    <erp:KDTextBox id="txtDescription" runat="server" />
    <erp:KDTextBox id="txtDocumentation" runat="server" />
    <span id="BaklblName" runat="server"></span>
    <asp:CheckBox id="ckbActivityStart" runat="server" />
    <asp:CheckBox id="ckbActivityComplete" runat="server" />
    <asp:CheckBox id="ckbActivityError" runat="server" />
    <asp:CheckBox id="ckbAssignmentReject" runat="server" />
    <asp:CheckBox id="ckbAssignmentFard" runat="server" />
    <asp:Label id="lblEventType" runat="server" />
    <asp:Label id="lblEventSubsciber" runat="server" />
    <erp:KDXGrid id="xgdEventSubsciber" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <asp:TextBox id="txtEventSubscriber" runat="server" />
    <asp:Label id="lblParAll" runat="server" />
    <asp:Label id="lblParOrgUnit" runat="server" />
    <asp:TextBox id="txtParOrgUnit" runat="server" />
    <asp:Label id="lblParRole" runat="server" />
    <asp:TextBox id="txtParRole" runat="server" />
    <asp:Label id="lblParRelation" runat="server" />
    <asp:Label id="lblRelationPerson" runat="server" />
    <erp:KDF7Selector id="F7sRelationPerson" runat="server" />
    <asp:Label id="lblParEmployee" runat="server" />
    <asp:TextBox id="txtParEmp" runat="server" />
    <asp:Label id="lblProcBinding" runat="server" />
    <erp:KDF7Selector id="KDF7Selector1" runat="server" />
    <asp:Label id="lblDataGoIn" runat="server" />
    <asp:Label id="lblDataGoOut" runat="server" />
    <erp:KDXGrid id="xdgDataGoIn" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <erp:KDXGrid id="xdgDataGoOut" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <asp:Label id="lblAssignParaIn" runat="server" />
    <asp:Label id="lblAssignParaOut" runat="server" />
    <ie:MultiPage id="mpHoriz" runat="server" />
    <asp:Label id="lblAcceptModeText" runat="server" />
    <asp:Label id="lblCompleteModeText" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <asp:Label id="lblExpressPerformer" runat="server" />
    <asp:Label id="lblInstanceID" runat="server" />
    <erp:KDErpButton id="KdbuttonRefresh" runat="server" />
    <erp:KDIcon id="KDIconAddOutParameter" runat="server" />
    <erp:KDIcon id="KDIconDeleteOutParameter" runat="server" />
    <erp:KDIcon id="KdiconAddProcessVariable" runat="server" />
    <erp:KDIcon id="KdiconDeleteProcessVariable" runat="server" />
    <erp:KDSortedRadioButtonList id="kdsrlParRelation" runat="server">
      <asp:ListItem Value="0" />
      <asp:ListItem Value="1" />
      <asp:ListItem Value="2" />
      <asp:ListItem Value="3" />
      <asp:ListItem Value="4" />
    </erp:KDSortedRadioButtonList>
    <erp:KDIcon id="KdiconAddEmployee" runat="server" />
    <erp:KDIcon id="KdiconDeleteEmployee" runat="server" />
    <erp:KDIcon id="KdiconAddExpressPerformer" runat="server" />
    <erp:KDIcon id="KdiconDeleteExpressPerformer" runat="server" />
    <asp:CheckBox id="ckbAllowEndFlow" runat="server" />
    <asp:CheckBox id="ckbAllowChooseParticipant" runat="server" />
    <asp:Label id="lblStartMode" runat="server" />
    <erp:KDSortedRadioButtonList id="kdsrlStartMode" runat="server">
      <asp:ListItem Value="0" />
      <asp:ListItem Value="1" />
    </erp:KDSortedRadioButtonList>
    <asp:Label id="lblFinishMode" runat="server" />
    <erp:KDSortedRadioButtonList id="kdsrlFinishMode" runat="server">
      <asp:ListItem Value="0" />
      <asp:ListItem Value="1" />
    </erp:KDSortedRadioButtonList>
    <erp:KDIcon id="KdiconAddMessageReceiver" runat="server" />
    <erp:KDIcon id="KdiconDeleteMessageReceiver" runat="server" />
    <erp:KDErpButton id="KdbuttonPreviewMessage" runat="server" />
    <erp:KDSortedRadioButtonList id="kdsrlJoinCond" runat="server">
      <asp:ListItem Value="0" />
      <asp:ListItem Value="1" />
    </erp:KDSortedRadioButtonList>
    <erp:KDSortedRadioButtonList id="kdsrlSplitCond" runat="server">
      <asp:ListItem Value="0" />
      <asp:ListItem Value="1" />
      <asp:ListItem Value="2" />
    </erp:KDSortedRadioButtonList>
    <asp:Label id="lblTransferStyle" runat="server" />
    <erp:KDSortedRadioButtonList id="kdsrlTransferStyle" runat="server">
      <asp:ListItem Value="0" />
      <asp:ListItem Value="1" />
    </erp:KDSortedRadioButtonList>
    <erp:KDIcon id="KdiconAddEventBooker" runat="server" />
    <erp:KDIcon id="KdiconDeleteEventBooker" runat="server" />
    <asp:Label id="lblReturnBackCondition" runat="server" />
    <erp:KDXGrid id="XGridCondition" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <erp:KDIcon id="KdiconAddReturnCondition" runat="server" />
    <erp:KDIcon id="KdiconDeleteReturnCondition" runat="server" />
    <erp:KDF7Selector id="F7sSubflowBinding" runat="server" />
    <a href="#" onclick="window.open('WfRelationList.aspx'); return false;">职员关系</a>
    <a href="#" onclick="window.open('WfActExpressPerformer.aspx?PerformerType=activity'); return false;">条件判断处理人</a>
    <iframe name="frmPara" src="WfProcGetParaList.aspx" style="display:none"></iframe>
  </form>
</body>
</html>
