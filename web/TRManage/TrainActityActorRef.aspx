<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivityActorRef" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityActorRef</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="CancleBtn" runat="server" />
    <asp:ListBox id="lbMemberList" runat="server" />
    <asp:ListBox id="lbMemberSelected" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:ImageButton id="imgBtnAdd" runat="server" />
    <asp:ImageButton id="imgBtnDel" runat="server" />
    <asp:ImageButton id="imgBtnAddAll" runat="server" />
    <asp:ImageButton id="imgBtnDelAll" runat="server" />
    <asp:RadioButtonList id="rbnRefFrom" runat="server" AutoPostBack="true" />
    <input type="hidden" id="hdReqType" runat="server" />
    <asp:TextBox id="txtReqName" runat="server" />
    <input type="hidden" id="hdReqId" runat="server" />
    <img id="Lookup0" runat="server" />
    <asp:LinkButton id="lbnReq" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <a href="#" onclick="window.open('TrainActivityActorSelectReq.aspx?classId=<%= TrainClassId %>')">选择培训需求</a>
  </form>
</body>
</html>
