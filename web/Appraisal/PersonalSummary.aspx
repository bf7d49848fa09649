<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PersonalSummary" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PersonalSummary</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Table id="tbContent" runat="server" />
    <asp:TextBox id="tbSummary" runat="server" />
    <table id="tbNo1" runat="server"><tr><td></td></tr></table>
    <asp:LinkButton id="lbMark" runat="server" />
    <span id="plSubmit" runat="server"></span>
    <asp:Label id="lbTitle" runat="server" />
    <asp:Label id="lbSolution" runat="server" />
    <asp:Label id="lbPeriod" runat="server" />
    <asp:Label id="lbName" runat="server" />
    <asp:Label id="lbUnit" runat="server" />
    <asp:Label id="lbPosition" runat="server" />
    <input type="hidden" id="MsgId" runat="server" />
    <input type="hidden" id="EmployeeName" runat="server" />
    <input type="hidden" id="Score" runat="server" />
    <table id="Table1" runat="server"><tr><td></td></tr></table>
    <input type="hidden" id="Transact" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
