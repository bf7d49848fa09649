<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.GradeRangeSetting" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>GradeRangeSetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:TextBox id="txtGradeStop" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtGradeStop" />
    <erp:KDErpButton id="imgSure" runat="server" />
    <asp:RangeValidator id="RangeValidator1" runat="server" ControlToValidate="txtGradeStop" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <asp:LinkButton id="lbSure" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
