<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PeriodGroupMaintain" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodGroupMaintain</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgOk" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtGroupName" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <asp:Label id="lblType" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtGroupName" />
    <input type="hidden" id="hdIsDefault" runat="server" />
  </form>
</body>
</html>
