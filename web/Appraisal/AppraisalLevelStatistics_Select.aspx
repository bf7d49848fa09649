<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.AppraisalLevelStatistics_Select" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalLevelStatistics_Select</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtSolutions" runat="server" />
    <asp:TextBox id="txtUnits" runat="server" />
    <input type="hidden" id="hdSelectedSolutionIds" runat="server" />
    <input type="hidden" id="hdSelectedUnitIds" runat="server" />
    <a href="#" onclick="F7Open('appraisalsolution', true, 'f_setSolutions', '<%= RangesCode %>'); return false;">选择考核方案</a>
    <a href="#" onclick="F7Open('orgunit', true, 'f_setUnits', '<%= RangesCode %>'); return false;">选择组织单元</a>
    <script type="text/javascript">
      // 考核方案的 F7 每行为方案的一个考核周期（主键 PeriodID），报表按周期 ID 取数；名称与 ID 各以逗号相连
      function f_set(text, hidden, ids, names) { document.getElementById(text).value = names.join(','); document.getElementById(hidden).value = ids.join(','); }
      function f_setSolutions(ids, names) { f_set('txtSolutions', 'hdSelectedSolutionIds', ids, names); }
      function f_setUnits(ids, names) { f_set('txtUnits', 'hdSelectedUnitIds', ids, names); }
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式："考核方案名;ID~组织单元名;ID"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        return v('txtSolutions') + ';' + v('hdSelectedSolutionIds') + '~' + v('txtUnits') + ';' + v('hdSelectedUnitIds');
      }
    </script>
  </form>
</body>
</html>
