<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.CMPManage.PositionCompetencyFilter" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionCompetencyFilter</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtGroupUnit" runat="server" />
    <asp:TextBox id="txtCompetency" runat="server" />
    <input type="hidden" id="hdUnitcodes" runat="server" />
    <input type="hidden" id="hdCompetenceid" runat="server" />
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择组织单元</a>
    <a href="javascript:void window.open('CompetencyCategorySelect.aspx')">选择素质指标</a>
    <script type="text/javascript">
      // 选择页交回的值：组织单元树的节点值 "名称~ID~代码~类别"，素质指标选择页所点的素质指标 ID 与内容（取最后点的一个）
      var v = function (id) { return document.getElementById(id).value; }, set = function (id, value) { document.getElementById(id).value = value; };
      function f_setUnit(node) { var n = node.split("~"); set("hdUnitcodes", n[2]); set("txtGroupUnit", n[0]); }
      function f_setCompetency(ids, names) { set("hdCompetenceid", ids.split(",").pop()); set("txtCompetency", names.pop()); }
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回、列表读的格式："组织单元代码~组织单元名~素质指标ID~素质指标"
      function GetHighLevels() { return [v("hdUnitcodes"), v("txtGroupUnit"), v("hdCompetenceid"), v("txtCompetency")].join("~"); }
    </script>
  </form>
</body>
</html>
