<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfQueryFilterProcessInstance" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfQueryFilterProcessInstance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="LabelActivityDefName" runat="server" />
    <asp:Label id="LabelActivityState" runat="server" />
    <asp:Label id="LabelProcessDefName" runat="server" />
    <asp:Label id="LabelProcessInitiator" runat="server" />
    <erp:KDTextBox id="KDTextBoxActivityDefName" runat="server" />
    <erp:KDTextBox id="KDTextBoxProcessDefName" runat="server" />
    <erp:KDTextBox id="KDTextBoxProcessInitiator" runat="server" />
    <erp:KDDropDownList id="KDDropDownListActivityState" runat="server" />
    <asp:Label id="LabelCreationTimeStart" runat="server" />
    <asp:Label id="LabelCreationTimeEnd" runat="server" />
    <erp:KDDatePicker id="KDDatePickerCreationTimeEnd" runat="server" />
    <erp:KDErpButton id="KDButtonQuery" runat="server" />
    <erp:KDErpButton id="KDButtonQuit" runat="server" />
    <erp:KDDatePicker id="KDDatePickerCreationTimeStart" runat="server" />
  </form>
</body>
</html>
