<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.QuestionaryView" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionaryView</title>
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
    <erp:KDErpButton id="ImagePrint" runat="server" />
    <erp:KDErpButton id="ImageClose" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <asp:Table id="tbContent" runat="server" />
    <asp:TextBox id="tbSummary" runat="server" />
    <span id="imgPrint" runat="server"></span>
    <asp:Label id="lbTitle" runat="server" />
    <span id="Span1" runat="server"></span>
  </form>
</body>
</html>
