<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.TrainingManage.TrainQuestionnaireSend" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainQuestionnaireSend</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:ListBox id="lbMemberSelected" runat="server" />
    <asp:ListBox id="lbMemberList" runat="server" />
    <asp:LinkButton id="lbSend" runat="server" Text="发送" />
    <input type="hidden" id="hdStopTime" runat="server" />
    <kdweb:DatePicker id="dpStopTime" for="hdStopTime"></kdweb:DatePicker>
    <input type="hidden" id="EmpIDs" runat="server" />
    <asp:DropDownList id="drpActivity" runat="server" AutoPostBack="true" />
    <asp:DropDownList id="drpClass" runat="server" AutoPostBack="true" />
    <asp:DropDownList id="drpQuestionnaire" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:ImageButton id="ImageAdd" runat="server" />
    <asp:ImageButton id="ImageDel" runat="server" />
    <asp:ImageButton id="ImageAddAll" runat="server" />
    <asp:ImageButton id="ImageDelAll" runat="server" />
  </form>
</body>
</html>
