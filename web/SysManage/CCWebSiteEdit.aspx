<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.CCWebSiteEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CCWebSiteEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnSelect" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtGroup" runat="server" />
    <asp:TextBox id="txtLink" runat="server" />
    <asp:TextBox id="txtDescription" runat="server" />
    <asp:DropDownList id="dropDownKnot" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbSelect" runat="server" />
    <input type="hidden" id="hdOldCode" runat="server" />
  </form>
</body>
</html>
