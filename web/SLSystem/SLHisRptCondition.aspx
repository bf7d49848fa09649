<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLHisRptCondition" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLHisRptCondition</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:CheckBox id="ckbDisable" runat="server" />
    <asp:CheckBox id="ckbEnable" runat="server" />
    <asp:CheckBox id="ckbProhibit" runat="server" />
    <input type="hidden" id="hdStartDate" runat="server" />
    <input type="hidden" id="hdStopDate" runat="server" />
    <input type="hidden" id="hdSchemaId" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <asp:TextBox id="txtSLSchema" runat="server" />
    <asp:TextBox id="txtEmp" runat="server" />
    <input type="hidden" id="hdUnitCode" runat="server" />
    <input type="hidden" id="hdSLSchemaId" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <input type="hidden" id="hdUnitId" runat="server" />
    <script type="text/javascript">
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式："组织单元ID~代码~名~薪酬方案ID~名~职员ID~名~开始日期~结束日期~未启用~启用~禁用"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        var c = function (id) { return document.getElementById(id).checked; };
        return [v('hdUnitId'), v('hdUnitCode'), v('txtUnit'), v('hdSLSchemaId'), v('txtSLSchema'), v('hdEmpId'), v('txtEmp'), v('hdStartDate'), v('hdStopDate'),
          c('ckbDisable'), c('ckbEnable'), c('ckbProhibit')].join('~');
      }
    </script>
  </form>
</body>
</html>
