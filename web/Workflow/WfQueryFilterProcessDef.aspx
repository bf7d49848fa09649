<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfQueryFilterProcessDef" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfQueryFilterProcessDef</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="LabelProcessName" runat="server" />
    <erp:KDTextBox id="KDTextBoxProcessName" runat="server" />
    <asp:Label id="LabelProcessDesc" runat="server" />
    <erp:KDTextBox id="KDTextBoxProcessDesc" runat="server" />
    <asp:Label id="LabelCreationDateStart" runat="server" />
    <erp:KDDatePicker id="KDDatePickerCreationDateStart" runat="server" />
    <asp:Label id="LabelCreationDateEnd" runat="server" />
    <erp:KDDatePicker id="KDDatePickerCreationDateEnd" runat="server" />
    <erp:KDErpButton id="KDButtonQuery" runat="server" />
    <erp:KDErpButton id="KDButtonQuit" runat="server" />
  </form>
</body>
</html>
