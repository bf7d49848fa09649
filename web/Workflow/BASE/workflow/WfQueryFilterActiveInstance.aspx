<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.BASE.workflow.WfQueryFilterActiveInstance" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfQueryFilterActiveInstance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="LabelState" runat="server" />
    <erp:KDDropDownList id="KDDropDownListState" runat="server" />
    <asp:Label id="LabelName" runat="server" />
    <erp:KDTextBox id="KDTextBoxName" runat="server" />
    <asp:Label id="LabelDescription" runat="server" />
    <erp:KDTextBox id="KDTextBoxDescription" runat="server" />
    <asp:Label id="LabelCreationTimeStart" runat="server" />
    <asp:Label id="LabelCreationTimeEnd" runat="server" />
    <erp:KDDatePicker id="KDDatePickerCreationTimeStart" runat="server" />
    <erp:KDDatePicker id="KDDatePickerCreationTimeEnd" runat="server" />
    <asp:Label id="LabelCompletedDateTimeStart" runat="server" />
    <erp:KDDatePicker id="KDDatePickerCompletedDateTimeStart" runat="server" />
    <asp:Label id="LabelCompletedDateTimeEnd" runat="server" />
    <erp:KDDatePicker id="KDDatePickerCompletedDateTimeEnd" runat="server" />
    <asp:Label id="LabelInitiator" runat="server" />
    <erp:KDTextBox id="KDTextBoxInitiator" runat="server" />
    <erp:KDErpButton id="KDButtonQuery" runat="server" />
    <erp:KDErpButton id="KDButtonQuit" runat="server" />
  </form>
</body>
</html>
