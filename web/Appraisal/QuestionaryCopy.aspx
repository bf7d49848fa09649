<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.QuestionaryCopy" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionaryCopy</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_sure_1" runat="server" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:LinkButton id="OKBtn" runat="server" />
    <input type="hidden" id="logid" runat="server" />
    <asp:TextBox id="txtPointLow" runat="server" />
    <asp:TextBox id="txtPointHigh" runat="server" />
    <asp:Label id="lbError" runat="server" />
    <asp:DropDownList id="ddlCompany" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
