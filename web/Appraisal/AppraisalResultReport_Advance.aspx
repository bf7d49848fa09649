<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalResultReport_Advance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalResultReport_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtUnitName" runat="server" />
    <input type="hidden" id="hdunitid" runat="server" />
    <asp:TextBox id="txtPerformer" runat="server" />
    <input type="hidden" id="hdPerformerId" runat="server" />
    <asp:TextBox id="txtPeriodSolutionName" runat="server" />
    <input type="hidden" id="hdPeriodId" runat="server" />
    <a href="HistoryPeriodSelect.aspx?Permission=AppraisalResultReport&amp;reportType=menu&amp;examType=0" target="_blank">选择考核周期</a>
    <script type="text/javascript">
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回、列表读的格式："周期名,ID~组织名,ID~考核对象名,ID~"（末项职位，本页不选）
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        var p = function (text, id) { return v(id) == "" ? "" : v(text) + "," + v(id); };
        return [p("txtPeriodSolutionName", "hdPeriodId"), p("txtUnitName", "hdunitid"), p("txtPerformer", "hdPerformerId"), ""].join("~");
      }
    </script>
  </form>
</body>
</html>
