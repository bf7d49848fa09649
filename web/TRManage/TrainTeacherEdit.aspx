<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainTeacherEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainTeacherEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn2" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtCost" runat="server" />
    <asp:RegularExpressionValidator id="revCost" runat="server" ControlToValidate="txtCost" />
    <asp:RegularExpressionValidator id="revScroce" runat="server" ControlToValidate="txtScroce" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:Label id="lblStatus" runat="server" />
    <erp:KDErpButton id="imgBtnOk" runat="server" />
    <asp:TextBox id="txtBrief" runat="server" />
    <script><asp:Literal id="ltScript" runat="server" /></script>
    <asp:RequiredFieldValidator id="rfvName" runat="server" ControlToValidate="txtName" />
    <asp:RequiredFieldValidator id="rfvCode" runat="server" ControlToValidate="txtCode" />
    <asp:RequiredFieldValidator id="frvLevel" runat="server" ControlToValidate="txtName" />
    <asp:TextBox id="txtChannel" runat="server" />
    <asp:TextBox id="txtTrainTypeName" runat="server" />
    <asp:TextBox id="txtPostionName" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <asp:TextBox id="txtScroce" runat="server" />
    <asp:TextBox id="txtTeacherLevel" runat="server" />
    <asp:DropDownList id="ddlType" runat="server" AutoPostBack="true">
      <asp:ListItem Value="0" />
      <asp:ListItem Value="1" />
    </asp:DropDownList>
    <input type="hidden" id="hdEmployeeId" runat="server" />
    <input type="hidden" id="hdChannelId" runat="server" />
    <input type="hidden" id="hdRefresh" runat="server" />
    <input type="hidden" id="hdTypeID" runat="server" />
    <input type="hidden" id="hdTeacherLevelId" runat="server" />
    <img id="imgLookUp" runat="server" />
    <a href="#" onclick="window.open('TrainTeacherTypeTree.aspx')">讲师类别</a>
  </form>
</body>
</html>
