<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.InsertGrade" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>InsertGrade</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDErpButton id="imgSure" runat="server" />
    <asp:TextBox id="txtGradeStop" runat="server" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtGradeStop" />
    <asp:RangeValidator id="RangeValidator1" runat="server" ControlToValidate="txtGradeStop" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <asp:TextBox id="txtDescription" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
