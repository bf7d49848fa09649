<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.QuestionarySurvey" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionarySurvey</title>
  <script type="text/javascript">
    // A question scored by level: the chosen level's score (ClientGetData getLevelScore) goes into that question's Score box.
    function getLevel(num) {
      var x = new XMLHttpRequest(), id = document.getElementById("levelScore" + num).value;
      x.open("GET", "ClientGetData.aspx?source=getLevelScore&levelScoreId=" + encodeURIComponent(id), false); x.send();
      document.getElementsByName("Score" + num)[0].value = x.responseText;
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="ImageSave" runat="server" />
    <erp:KDErpButton id="ImageSubmit" runat="server" />
    <erp:KDErpButton id="ImageClose" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Literal id="ltscript1" runat="server" />
    <asp:Table id="tbContent" runat="server" />
    <asp:TextBox id="tbSummary" runat="server" />
    <table id="tbNo1" runat="server"><tr><td></td></tr></table>
    <asp:LinkButton id="lbtSave" runat="server" />
    <asp:LinkButton id="lbtSubmit" runat="server" />
    <asp:LinkButton id="lbMark" runat="server" />
    <span id="plSubmit" runat="server"></span>
    <asp:Label id="lbTitle" runat="server" />
    <input type="hidden" id="MsgId" runat="server" />
    <input type="hidden" id="EmployeeName" runat="server" />
    <input type="hidden" id="Score" runat="server" />
    <asp:Label id="lbName" runat="server" />
    <asp:Label id="lbUnit" runat="server" />
    <asp:Label id="lbPosition" runat="server" />
    <asp:Label id="lbPeriod" runat="server" />
    <input type="hidden" id="Transact" runat="server" />
  </form>
</body>
</html>
