<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLSalaryReportAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLSalaryReportAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtGradeVerName" runat="server" />
    <input type="hidden" id="unitcode" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="schemeid" runat="server" />
    <input type="hidden" id="jobid" runat="server" />
    <input type="hidden" id="GradeVerGUID" runat="server" />
    <script type="text/javascript">
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式："组织单元代码~定级版本ID~名"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        return [v('unitcode'), v('GradeVerGUID'), v('txtGradeVerName')].join('~');
      }
    </script>
  </form>
</body>
</html>
