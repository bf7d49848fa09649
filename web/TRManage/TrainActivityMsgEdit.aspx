<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivityMsgEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityMsgEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="CancleBtn" runat="server" />
    <asp:TextBox id="txtTitle" runat="server" />
    <asp:TextBox id="txtContent" runat="server" />
    <erp:KDErpButton id="OKBtn" runat="server" />
    <input type="hidden" id="logid" runat="server" />
    <asp:CheckBox id="cbContinue" runat="server" />
    <asp:Label id="lbShowText" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
