<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.QuestionModify" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionModify</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_sure_1" runat="server" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="logid" runat="server" />
    <input type="checkbox" id="cbContinue" runat="server" />
    <asp:TextBox id="txtContent" runat="server" />
    <asp:TextBox id="txtNumber" runat="server" />
    <asp:TextBox id="txtPoint" runat="server" />
    <asp:TextBox id="txtAnswer" runat="server" />
    <asp:Label id="lbError" runat="server" />
    <asp:TextBox id="txtPercent" runat="server" />
    <asp:Label id="lbMax" runat="server" />
    <asp:LinkButton id="previous" runat="server" />
    <asp:LinkButton id="next" runat="server" />
    <asp:TextBox id="Textbox2" runat="server" />
    <asp:Label id="Label2" runat="server" />
    <asp:LinkButton id="OKBtn" runat="server" />
    <asp:DropDownList id="ddlLevel" runat="server" />
    <input type="radio" id="mode1" name="mode" runat="server" />
    <input type="radio" id="mode2" name="mode" runat="server" />
    <input type="hidden" id="hidShow" runat="server" />
    <asp:LinkButton id="lbSend" runat="server" />
    <input type="checkbox" id="chkShow" runat="server" />
    <asp:DropDownList id="ddlFixLevel" runat="server" />
  </form>
</body>
</html>
