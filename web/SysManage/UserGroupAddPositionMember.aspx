<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.UserGroupAddPositionMember" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UserGroupAddPositionMember</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:DropDownList id="drdFrameworkList" runat="server" />
    <asp:TextBox id="txtPosition" runat="server" />
    <input type="hidden" id="hdPositionValue" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:DropDownList id="drdDepartmentList" runat="server" />
  </form>
</body>
</html>
