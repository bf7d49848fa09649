<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.CompetencyMatchReportAdvance" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CompetencyMatchReportAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtPositionName" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <asp:TextBox id="txtEmployeeName" runat="server" />
    <input type="hidden" id="hdUnitIds" runat="server" />
    <input type="hidden" id="hdPositionId" runat="server" />
    <input type="hidden" id="hdEmployeeIds" runat="server" />
    <input type="hidden" id="hdCmpTypeValue" runat="server" />
    <input type="hidden" id="hdUnitEmpValue" runat="server" />
    <input type="hidden" id="hdStyleValue" runat="server" />
    <input type="hidden" id="hdPositionCompetencyIdAndMatch" runat="server" />
    <input type="hidden" id="hdStandardCompetencyIdAndMatch" runat="server" />
    <asp:RadioButton id="spStyle1" runat="server" GroupName="style" AutoPostBack="true" />
    <asp:RadioButton id="spStyle2" runat="server" GroupName="style" AutoPostBack="true" />
    <erp:KDErpButton id="btnAdd" runat="server" />
    <erp:KDErpButton id="btnDelete" runat="server" OnClientClick="if (row) row.parentNode.removeChild(row); row = null; return false;" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <asp:DropDownList id="ddlCompareMethod" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <script type="text/javascript">
      // 各素质行的比较方式（Init_DDLCompare 的值 0–6）改为下拉框；点中的行可删除
      var row = null, compares = ["", "=", ">", ">=", "<", "<=", "<>"];
      var cells = document.querySelectorAll("#KDSpread1 td[field='CompareMethod']");
      for (var i = 0; i < cells.length; i++) {
        var select = document.createElement("select"), value = cells[i].textContent;
        for (var c = 0; c < compares.length; c++) select.options.add(new Option(compares[c], c, false, value == String(c)));
        cells[i].textContent = "";
        cells[i].appendChild(select);
      }
      document.onclick = function (e) { var r = e.target.closest("#KDSpread1 tr"); if (r && r.querySelector("td[field]")) row = r; };
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式："素质类型~组织或职员~显示方式~行ID,…|比较方式,…|素质ID,…~职位名;ID~组织名;ID~职员名;ID"
      // （素质类型 0 按职位的素质、1 按素质标准，行 ID 分别为 ID、CompetencyStandardID；三者未设时为 0）
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        var p = function (text, id) { return v(id) == "" ? "" : v(text) + ";" + v(id); };
        var key = v("hdCmpTypeValue") == "1" ? "CompetencyStandardID" : "ID", ids = [], methods = [], competencies = [];
        var rows = document.querySelectorAll("#KDSpread1 tr");
        for (var i = 0; i < rows.length; i++) {
          var cell = function (field) { return rows[i].querySelector("td[field='" + field + "']"); };
          if (!cell(key)) continue;
          ids.push(cell(key).textContent); methods.push(cell("CompareMethod").querySelector("select").value); competencies.push(cell("CompetencyID").textContent);
        }
        return [v("hdCmpTypeValue") || "0", v("hdUnitEmpValue") || "0", v("hdStyleValue") || "0",
          ids.length == 0 ? "" : ids.join(",") + "|" + methods.join(",") + "|" + competencies.join(","),
          p("txtPositionName", "hdPositionId"), p("txtUnitName", "hdUnitIds"), p("txtEmployeeName", "hdEmployeeIds")].join("~");
      }
    </script>
  </form>
</body>
</html>
