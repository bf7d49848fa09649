<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.CreateProcessWizard_Step4" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateProcessWizard_Step4</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" OnClientClick="window.close(); return false;" />
    <erp:KDErpButton id="btn_last_1" runat="server" />
    <asp:Label id="labProcessServiceName" runat="server" />
    <asp:Label id="labProcessStep" runat="server" />
    <asp:Label id="Label1" runat="server" />
    <asp:Label id="labProcessValidFrom" runat="server" />
    <asp:Label id="labProcessValidThru" runat="server" />
    <asp:TextBox id="txtProcessName" runat="server" />
    <asp:TextBox id="txtProcessCode" runat="server" />
    <asp:Label id="lblMessage" runat="server" />
    <asp:Label id="labCodeMsg" runat="server" />
    <erp:KDErpButton id="imgBtnNext" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtProcessDescribe" runat="server" />
  </form>
</body>
</html>
