<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.CCSetting" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CCSetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtCCAddress" runat="server" />
    <asp:DropDownList id="dropDownKnot" runat="server" />
    <asp:CheckBox id="ckCtrlCenter" runat="server" />
    <asp:LinkButton id="lbSelect" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <input type="hidden" id="hdAcctType" runat="server" />
    <input type="hidden" id="hdAcctAddr" runat="server" />
    <input type="hidden" id="hdAcctName" runat="server" />
    <input type="hidden" id="hdAcctNumber" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
