<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OutOfPositionManage.CommunicationRecordsCard" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CommunicationRecordsCard</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbsave" runat="server" />
    <hr:OrganizationalSingletonInputControl id="singletoninput" runat="server" />
    <asp:CheckBox id="continueflag" runat="server" />
    <asp:Label id="SuccessMsg" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <erp:KDErpButton id="btn_sure" runat="server" />
    <erp:KDErpButton id="btn_cancel" runat="server" />
  </form>
</body>
</html>
