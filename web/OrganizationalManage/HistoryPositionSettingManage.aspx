<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.OrganizationalManage.HistoryPositionSettingManage" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HistoryPositionSettingManage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtPosName" runat="server" />
    <asp:DropDownList id="ddlYear" runat="server" />
    <asp:Table id="tableHeader" runat="server" />
    <asp:Table id="myTable" runat="server" />
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <asp:CheckBox id="rbnContinue" runat="server" />
    <input type="hidden" id="hdMonthValue" runat="server" />
    <input type="hidden" id="hdYearValue" runat="server" />
    <input type="hidden" id="hdStartYear" runat="server" />
    <input type="hidden" id="hdStartMonth" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
