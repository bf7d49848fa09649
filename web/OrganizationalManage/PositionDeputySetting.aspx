<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionDeputySetting" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionDeputySetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:DropDownList id="ddlDeputyPosition" runat="server" />
    <asp:TextBox id="txtDeputy" runat="server" />
    <input type="hidden" id="hdBeginDate" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <input type="hidden" id="hdEndDate" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="ddlDeputyPosition" />
    <input type="hidden" id="hdemid" runat="server" />
  </form>
</body>
</html>
