<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivityReportSet" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityReportSet</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdApprivalDate" runat="server" />
    <kdweb:DatePicker id="dpApprivalDate" for="hdApprivalDate"></kdweb:DatePicker>
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <input type="hidden" id="hdActivityCode" runat="server" />
    <asp:Panel id="pnSubmit" runat="server" />
    <asp:Panel id="plExecute" runat="server" />
    <asp:TextBox id="apprivalCode" runat="server" />
    <asp:TextBox id="executeCode" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Label id="lblApprivalCode" runat="server" />
    <asp:Label id="lblApprivalDate" runat="server" />
  </form>
</body>
</html>
