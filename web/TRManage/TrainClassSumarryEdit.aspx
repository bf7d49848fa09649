<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainClassSumarryEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainClassSumarryEdit</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn2" runat="server" />
    <asp:RegularExpressionValidator id="revEndTime" runat="server" ControlToValidate="txtEndTime" />
    <asp:RegularExpressionValidator id="revBeginTime" runat="server" ControlToValidate="txtBeginTime" />
    <asp:TextBox id="txtClassCode" runat="server" />
    <asp:TextBox id="txtClassName" runat="server" />
    <asp:TextBox id="txtActivityName" runat="server" />
    <asp:TextBox id="txtBeginTime" runat="server" />
    <asp:TextBox id="txtEndTime" runat="server" />
    <asp:TextBox id="txtHours" runat="server" />
    <erp:KDXGrid id="xgTeacher" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <erp:KDXGrid id="xgChannel" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <asp:TextBox id="txtNum" runat="server" />
    <asp:TextBox id="txtDutyRate" runat="server" />
    <asp:TextBox id="txtAvarageCredit" runat="server" />
    <asp:TextBox id="txtPassRate" runat="server" />
    <asp:TextBox id="txtClassOpinion" runat="server" />
    <input type="hidden" id="hdRefresh" runat="server" />
    <input type="hidden" id="hdBeginDate" runat="server" />
    <kdweb:DatePicker id="dpBeginDate" for="hdBeginDate"></kdweb:DatePicker>
    <input type="hidden" id="hdEndDate" runat="server" />
    <kdweb:DatePicker id="dpEndDate" for="hdEndDate"></kdweb:DatePicker>
    <input type="hidden" id="hdSummaryID" runat="server" />
    <input type="hidden" id="hdActivityID" runat="server" />
    <input type="hidden" id="hdClassID" runat="server" />
    <asp:Label id="lblStatus" runat="server" />
    <erp:KDErpButton id="imgBtnOk" runat="server" />
    <asp:TextBox id="txtCost" runat="server" />
    <script><asp:Literal id="ltScript" runat="server" /></script>
    <asp:RegularExpressionValidator id="revHours" runat="server" ControlToValidate="txtHours" />
    <asp:RegularExpressionValidator id="revCost" runat="server" ControlToValidate="txtCost" />
  </form>
</body>
</html>
