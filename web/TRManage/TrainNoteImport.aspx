<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.TRManage.TrainNoteImport" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainNoteImport</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn2" runat="server" />
    <asp:TextBox id="txtSheetName" runat="server" />
    <erp:KDErpButton id="imgBtnOk" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <input type="file" id="uploadFile" runat="server" />
    <input type="hidden" id="hdInputMode" runat="server" />
  </form>
</body>
</html>
