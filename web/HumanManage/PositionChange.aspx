<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.PositionChange" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionChange</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtPosition" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <asp:TextBox id="txtJob" runat="server" />
    <asp:DropDownList id="ddlJobLevel" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <input type="hidden" id="hdNewPositionId" runat="server" />
    <input type="hidden" id="hdStatus" runat="server" />
    <input type="hidden" id="hdInPostDate" runat="server" />
    <input type="hidden" id="hdEnterDate" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:LinkButton id="lbSetPosition" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltMsg" runat="server" /></script>
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
    <erp:KDErpButton id="btnOK" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
  </form>
</body>
</html>
