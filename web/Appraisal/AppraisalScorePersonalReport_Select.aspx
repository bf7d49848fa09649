<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalScorePersonalReport_Select" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalScorePersonalReport_Select</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtUnitName" runat="server" />
    <input type="hidden" id="hdUnitID" runat="server" />
    <asp:TextBox id="txtPeriodName" runat="server" />
    <asp:TextBox id="txtPerformerName" runat="server" />
    <input type="hidden" id="hdPeriodID" runat="server" />
    <input type="hidden" id="hdPerformerID" runat="server" />
    <asp:TextBox id="txtAppraisalObjectiveName" runat="server" />
    <input type="hidden" id="hdAppraisalObjective" runat="server" />
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择组织单元</a>
    <script type="text/javascript">
      // 组织单元树交回所选节点 "名称~ID~代码~类别"；列表按单元编码前缀筛选，hdUnitID 记其代码（推断）
      function f_setUnit(node) { var n = node.split("~"); document.getElementById("hdUnitID").value = n[2]; document.getElementById("txtUnitName").value = n[0]; }
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回、列表读的格式："周期名,ID~组织单元名,代码~考核对象名,ID~目标 XML"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        var p = function (text, id) { return v(id) == "" ? "" : v(text) + "," + v(id); };
        return [p("txtPeriodName", "hdPeriodID"), p("txtUnitName", "hdUnitID"), p("txtPerformerName", "hdPerformerID"), v("hdAppraisalObjective")].join("~");
      }
    </script>
  </form>
</body>
</html>
