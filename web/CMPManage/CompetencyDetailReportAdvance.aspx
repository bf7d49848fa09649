<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.CompetencyDetailReportAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CompetencyDetailReportAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtPositionName" runat="server" />
    <asp:TextBox id="txtEmployeeName" runat="server" />
    <input type="hidden" id="hdUnitIds" runat="server" />
    <input type="hidden" id="hdPositionIds" runat="server" />
    <input type="hidden" id="hdEmployeeIds" runat="server" />
    <asp:TextBox id="txtCompetencyName" runat="server" />
    <input type="hidden" id="hdCompetencyId" runat="server" />
    <input type="hidden" id="hdradio" runat="server" />
    <asp:DropDownList id="ddlMatch" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择组织单元</a>
    <a href="javascript:void window.open('CompetencyCategorySelect.aspx')">选择素质指标</a>
    <script type="text/javascript">
      // 选择页交回的值：组织单元树的节点值 "名称~ID~代码~类别"，素质指标选择页所点的素质指标 ID 与内容（取最后点的一个）
      var v = function (id) { return document.getElementById(id).value; }, set = function (id, value) { document.getElementById(id).value = value; };
      var p = function (text, id) { return v(id) == "" ? "" : v(text) + ";" + v(id); };
      function f_setUnit(node) { var n = node.split("~"); set("hdUnitIds", n[1]); set("txtUnitName", n[0]); }
      function f_setCompetency(ids, names) { set("hdCompetencyId", ids.split(",").pop()); set("txtCompetencyName", names.pop()); set("hdradio", "competency"); }
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回、报表读的格式："组织单元名;ID~方式~素质指标名;ID;符合度ID~职位名;ID~职员名;ID"，
      // 方式（competency、position、employee）按 SchemaId 读回时未设，取读回的那一部分
      function GetHighLevels() {
        var mode = v("hdradio") || (v("hdCompetencyId") ? "competency" : v("hdPositionIds") ? "position" : v("hdEmployeeIds") ? "employee" : "");
        return [p("txtUnitName", "hdUnitIds"), mode, v("hdCompetencyId") == "" ? "" : p("txtCompetencyName", "hdCompetencyId") + ";" + v("ddlMatch"),
          p("txtPositionName", "hdPositionIds"), p("txtEmployeeName", "hdEmployeeIds")].join("~");
      }
    </script>
  </form>
</body>
</html>
