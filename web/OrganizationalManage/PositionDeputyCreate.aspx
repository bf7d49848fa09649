<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionDeputyCreate" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionDeputyCreate</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:DropDownList id="ddlPositionDeputy" runat="server" />
    <asp:TextBox id="txtDeputy" runat="server" />
    <input type="hidden" id="hdEmployeeID" runat="server" />
    <input type="hidden" id="hdDate" runat="server" /> <kdweb:DatePicker id="dpDate" for="hdDate"></kdweb:DatePicker>
    <input type="hidden" id="hdDate1" runat="server" /> <kdweb:DatePicker id="dpDate1" for="hdDate1"></kdweb:DatePicker>
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="ddlPositionDeputy" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
