<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PersonalSummaryView" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PersonalSummaryView</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="ltscript" runat="server" />
    <asp:Literal id="ltscript1" runat="server" />
    <asp:Table id="tbContent" runat="server" />
    <asp:TextBox id="tbSummary" runat="server" />
    <table id="tbNo1" runat="server"><tr><td></td></tr></table>
    <span id="plSubmit" runat="server"></span>
    <asp:Label id="lbTitle" runat="server" />
    <asp:Label id="lbSolution" runat="server" />
    <asp:Label id="lbPeriod" runat="server" />
    <asp:Label id="lbName" runat="server" />
    <asp:Label id="lbUnit" runat="server" />
    <asp:Label id="lbPosition" runat="server" />
    <table id="Table1" runat="server"><tr><td></td></tr></table>
    <erp:KDErpButton id="ImageClose" runat="server" />
  </form>
</body>
</html>
