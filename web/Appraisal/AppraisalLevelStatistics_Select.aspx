<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.AppraisalLevelStatistics_Select" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalLevelStatistics_Select</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtSolutions" runat="server" />
    <asp:TextBox id="txtUnits" runat="server" />
    <input type="hidden" id="hdSelectedSolutionIds" runat="server" />
    <input type="hidden" id="hdSelectedUnitIds" runat="server" />
    <script type="text/javascript">
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式："考核方案名;ID~组织单元名;ID"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        return v('txtSolutions') + ';' + v('hdSelectedSolutionIds') + '~' + v('txtUnits') + ';' + v('hdSelectedUnitIds');
      }
    </script>
  </form>
</body>
</html>
