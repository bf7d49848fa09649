<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SolutionMemberSearch" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SolutionMemberSearch</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:TextBox id="txtEmployee" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
    <input type="hidden" id="hdRadio" runat="server" />
    <label><input type="radio" name="searchMode" onclick="hdRadio.value = '0'" />查所选对象的考核方案</label>
    <label><input type="radio" name="searchMode" onclick="hdRadio.value = '1'" />查未参加考核方案的对象</label>
    <script type="text/javascript">if (hdRadio.value) document.getElementsByName("searchMode")[hdRadio.value == "0" ? 0 : 1].checked = true;</script>
    <% if (Request["ExamType"] == "1") { %><a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择组织单元</a><% } %>
    <script type="text/javascript">
      // OrgUnitTree's 确定 hands the unit as "name~id~…": the unit whose plans are searched ('id', as the query's IN list takes it).
      function f_setUnit(node) { var n = node.split("~"); document.getElementById("txtEmployee").value = n[0]; document.getElementById("hdSelectedIds").value = "'" + n[1] + "'"; hdRadio.value = "0"; document.getElementsByName("searchMode")[0].checked = true; }
    </script>
    <% if (Request["ExamType"] != "1") { %><a href="#" onclick="F7Open('employee', true, 'f_setEmployees', '<%= RangesCode %>'); return false;">选择员工</a><% } %>
    <script type="text/javascript">
      // F7（职员，可多选）交回的员工：姓名显示在 txtEmployee，ID 以 'id','id' 放进 hdSelectedIds（查询的 IN 列表），查所选对象的考核方案
      function f_setEmployees(ids, names) { document.getElementById("txtEmployee").value = names.join(","); document.getElementById("hdSelectedIds").value = ids.map(function (id) { return "'" + id + "'"; }).join(","); hdRadio.value = "0"; document.getElementsByName("searchMode")[0].checked = true; }
    </script>
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="EName" />
        <asp:BoundColumn DataField="UName" />
        <asp:BoundColumn DataField="PName" />
        <asp:BoundColumn DataField="SolutionName" />
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
