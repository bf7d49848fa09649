<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.GatherPeriodAdd" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>GatherPeriodAdd</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_save" runat="server" />
    <erp:KDErpButton id="btn_cancel" runat="server" />
    <asp:LinkButton id="lknSave" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtSequence" runat="server" />
    <asp:TextBox id="txtDescription" runat="server" />
    <asp:Label id="lblTitle" runat="server" />
    <asp:Label id="lblMsg" runat="server" />
    <asp:DropDownList id="ddlInterval" runat="server" />
    <input type="hidden" id="hdStartDate" runat="server" />
    <input type="hidden" id="hdEndDate" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
