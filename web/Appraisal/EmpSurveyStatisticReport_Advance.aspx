<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.EmpSurveyStatisticReport_Advance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpSurveyStatisticReport_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtOrg" runat="server" />
    <asp:TextBox id="txtEmp" runat="server" />
    <asp:TextBox id="txtQuestionary" runat="server" />
    <asp:Image id="Image2" runat="server" />
    <input type="hidden" id="hdPeriodId" runat="server" />
    <input type="hidden" id="hdOrgId" runat="server" />
    <input type="hidden" id="hdQuestionaryId" runat="server" />
    <asp:TextBox id="txtPeriod" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择组织单元</a>
    <a href="javascript:void window.open('EmpSurveySelectPeriod.aspx?selectedUnitIds=' + document.getElementById('hdOrgId').value)">选择考核周期</a>
    <a href="javascript:void window.open('QuestionaryListTree.aspx?periodID=' + document.getElementById('hdPeriodId').value)">选择问卷</a>
    <a href="javascript:void window.open('PeriodEmpSelect.aspx?periodId=' + document.getElementById('hdPeriodId').value + '&amp;selectedUnitIds=' + document.getElementById('hdOrgId').value)">选择考核对象</a>
    <script type="text/javascript">
      // 选择页交回的值：组织单元树的节点值 "名称~ID~代码~类别"，问卷、考核对象的 ID 与名称（考核对象以 ";" 分隔，报表按 ";" 拆分）
      var set = function (id, value) { document.getElementById(id).value = value; };
      function f_setUnit(node) { var n = node.split("~"); set("hdOrgId", n[1]); set("txtOrg", n[0]); }
      function f_setQuestionary(id, name) { set("hdQuestionaryId", id); set("txtQuestionary", name); }
      function f_setEmployees(ids, names) { set("hdEmpId", ids); set("txtEmp", names); }
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回、报表读的格式："组织单元ID|名称|周期ID|名称|职员ID|名称|问卷ID|名称"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        return [v("hdOrgId"), v("txtOrg"), v("hdPeriodId"), v("txtPeriod"), v("hdEmpId"), v("txtEmp"), v("hdQuestionaryId"), v("txtQuestionary")].join("|");
      }
    </script>
  </form>
</body>
</html>
