<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.KPIImport2" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>KPIImport2</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn2" runat="server" />
    <asp:TextBox id="txtSheetName" runat="server" />
    <erp:KDErpButton id="imgBtnOk" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="file" id="uploadFile" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <asp:DropDownList id="ddlSheetName" runat="server" />
  </form>
</body>
</html>
