<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.RCManage.ApplicantImportMulti" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ApplicantImportMulti</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtSheetName" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltmessage" runat="server" /></script>
    <script type="text/javascript">var objW = null; // no progress window is opened here
      <asp:Literal id="ltscript" runat="server" /></script>
    <input type="file" id="uploadFile" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="__doPostBack('lbnSure', ''); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:LinkButton id="lbnSure" runat="server" />
    <asp:DropDownList id="ddlApplicantMulti" runat="server" />
  </form>
</body>
</html>
