<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.PositionCompetencyEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionCompetencyEdit</title>
  <script type="text/javascript">
    function showErrorMsg(msg) { alert(msg); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtCategory" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtContent" runat="server" />
    <asp:DropDownList id="ddlLevel" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:DropDownList id="ddlImport" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
