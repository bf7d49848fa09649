<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfActInsControl" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfActInsControl</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDToolBar id="KDToolBar" runat="server" />
    <asp:Label id="lblActName" runat="server" /><erp:KDTextBox id="txtActName" runat="server" />
    <asp:Label id="lblActType" runat="server" /><erp:KDTextBox id="txtActType" runat="server" />
    <asp:Label id="lblCurrentState" runat="server" /><erp:KDTextBox id="txtCurrentState" runat="server" />
    <asp:Label id="lblCreateTime" runat="server" /><erp:KDTextBox id="txtCreateTime" runat="server" />
    <asp:Label id="lblCompleteTime" runat="server" /><erp:KDTextBox id="txtCompleteTime" runat="server" />
    <asp:Label id="lblImplementationPerson" runat="server" />
    <asp:ListBox id="lbPerson" runat="server" onchange="document.getElementById('hdPersonSelectedIndex').value = this.selectedIndex" />
    <input type="hidden" id="hdPersonSelectedIndex" runat="server" />
    <asp:Label id="lblChangeParticipant" runat="server" />
    <input type="checkbox" id="ckbChangeParticipant" runat="server" />
    <asp:TextBox id="txtPart" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <asp:LinkButton id="lbtnPerson" runat="server" />
    <script type="text/javascript">var retValue; <asp:Literal id="ltScript" runat="server" /></script>
  </form>
</body>
</html>
