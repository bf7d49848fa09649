<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ContractOfEmployeesMutliCalculator" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractOfEmployeesMutliCalculator</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="drpDisplayItems" runat="server" />
    <asp:DropDownList id="ContractCategory" runat="server" />
    <asp:DropDownList id="ContractCategory1" runat="server" />
    <asp:TextBox id="txtContent" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <erp:KDErpButton id="btnOK" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
  </form>
</body>
</html>
