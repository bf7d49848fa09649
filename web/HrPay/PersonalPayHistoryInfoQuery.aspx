<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HrPay.PersonalPayHistoryInfoQuery" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PersonalPayHistoryInfoQuery</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSure" runat="server" />
    <input type="hidden" id="hdIsSubmit" runat="server" />
    <input type="hidden" id="condition" runat="server" />
    <input type="hidden" id="hdSchemeId" runat="server" />
    <input type="hidden" id="hdCurrentPutNO" runat="server" />
    <input type="checkbox" id="chkSelectSchema" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:DropDownList id="ddlStartYear" runat="server" />
    <asp:DropDownList id="ddlStartPeriod" runat="server" />
    <input type="text" id="txtStartPutNo" runat="server" />
    <asp:DropDownList id="ddlEndYear" runat="server" />
    <asp:DropDownList id="ddlEndPeriod" runat="server" />
    <input type="text" id="txtEndPutNo" runat="server" />
    <script type="text/javascript">
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式："起始年度,期间,次数,截止年度,期间,次数"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        return [v('ddlStartYear'), v('ddlStartPeriod'), v('txtStartPutNo'), v('ddlEndYear'), v('ddlEndPeriod'), v('txtEndPutNo')].join(',');
      }
    </script>
  </form>
</body>
</html>
