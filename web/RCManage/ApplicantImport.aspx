<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.RCManage.ApplicantImport" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ApplicantImport</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtSheetName" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <script type="text/javascript"><asp:Literal id="ltmessage" runat="server" /></script>
    <input type="file" id="uploadFile" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
  </form>
</body>
</html>
