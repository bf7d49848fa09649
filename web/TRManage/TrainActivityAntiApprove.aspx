<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivityAntiApprove" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityAntiApprove</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnCancel" runat="server" />
    <erp:KDErpButton id="btnOk" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtReason" runat="server" />
    <input type="hidden" id="hdAntiApproverID" runat="server" />
    <input type="hidden" id="hdActivityID" runat="server" />
    <input type="hidden" id="hdAntiApproverDate" runat="server" />
    <kdweb:DatePicker id="dpAntiApproverDate" for="hdAntiApproverDate"></kdweb:DatePicker>
    <input type="hidden" id="hdActivityName" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
