<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.KPIModify" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>KPIModify</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_sure_1" runat="server" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtStandard" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtContent" runat="server" />
    <asp:Table id="table" runat="server" />
    <asp:LinkButton id="lknSave" runat="server" />
  </form>
</body>
</html>
