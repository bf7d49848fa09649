<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainMaterialEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainMaterialEdit</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn2" runat="server" />
    <asp:RequiredFieldValidator id="rfvName" runat="server" ControlToValidate="txtName" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:Label id="lblStatus" runat="server" />
    <erp:KDErpButton id="imgBtnOk" runat="server" />
    <input type="hidden" id="hdRefresh" runat="server" />
    <input type="hidden" id="hdDate" runat="server" />
    <kdweb:DatePicker id="dpDate" for="hdDate"></kdweb:DatePicker>
    <input type="hidden" id="hdDelFiles" runat="server" />
    <erp:KDXGrid id="xgFile" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <erp:KDXGrid id="xgClass" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <script><asp:Literal id="ltScript" runat="server" /></script>
    <a href="AttachmentFileEdit.aspx?materialid=<%= Id %>" target="_blank">上传附件</a>
  </form>
</body>
</html>
