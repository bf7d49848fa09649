<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeBatchAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeBatchAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdUnitId" runat="server" />
    <input type="hidden" id="hdRadio" runat="server" />
    <asp:CheckBox id="check1" runat="server" />
    <asp:DropDownList id="oper1" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&gt;" /><asp:ListItem Value="&lt;" /><asp:ListItem Value="&gt;=" /><asp:ListItem Value="&lt;=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:TextBox id="objectMark" runat="server" />
    <asp:DropDownList id="oper2" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&gt;" /><asp:ListItem Value="&lt;" /><asp:ListItem Value="&gt;=" /><asp:ListItem Value="&lt;=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:TextBox id="surveyMark" runat="server" />
    <asp:DropDownList id="oper3" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&gt;" /><asp:ListItem Value="&lt;" /><asp:ListItem Value="&gt;=" /><asp:ListItem Value="&lt;=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:DropDownList id="oper15" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&gt;" /><asp:ListItem Value="&lt;" /><asp:ListItem Value="&gt;=" /><asp:ListItem Value="&lt;=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:DropDownList id="oper16" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&gt;" /><asp:ListItem Value="&lt;" /><asp:ListItem Value="&gt;=" /><asp:ListItem Value="&lt;=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:TextBox id="totalMark" runat="server" />
    <asp:DropDownList id="oper4" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&gt;" /><asp:ListItem Value="&lt;" /><asp:ListItem Value="&gt;=" /><asp:ListItem Value="&lt;=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:TextBox id="editMark" runat="server" />
    <input type="hidden" id="hdStatus" runat="server" />
    <asp:TextBox id="selectedPeriod" runat="server" />
    <input type="hidden" id="hdPeriodId" /><input type="hidden" id="txtPeriod" />
    <asp:RangeValidator id="RangeValidator1" runat="server" ControlToValidate="objectMark" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <asp:DropDownList id="relation1" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:RangeValidator id="Rangevalidator2" runat="server" ControlToValidate="surveyMark" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <asp:DropDownList id="relation2" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:RangeValidator id="Rangevalidator3" runat="server" ControlToValidate="totalMark" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <asp:DropDownList id="relation3" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:RangeValidator id="Rangevalidator4" runat="server" ControlToValidate="editMark" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <asp:DropDownList id="relation4" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <input type="hidden" id="Period" runat="server" />
    <asp:CheckBox id="Check2" runat="server" />
    <input type="hidden" id="Hidden1" runat="server" />
    <asp:RangeValidator id="Rangevalidator5" runat="server" ControlToValidate="txtTrainExamMark" MinimumValue="0" MaximumValue="999999999" Type="Double" />
    <asp:TextBox id="txtTrainActivity" runat="server" />
    <asp:DropDownList id="oper13" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&gt;" /><asp:ListItem Value="&lt;" /><asp:ListItem Value="&gt;=" /><asp:ListItem Value="&lt;=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:TextBox id="txtTrainMarkLevel" runat="server" />
    <asp:DropDownList id="relation14" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="oper5" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:DropDownList id="relation5" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="oper6" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:TextBox id="txtTrainClass" runat="server" />
    <asp:DropDownList id="relation6" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="oper7" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&gt;" /><asp:ListItem Value="&lt;" /><asp:ListItem Value="&gt;=" /><asp:ListItem Value="&lt;=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:TextBox id="txtRealOutNum" runat="server" />
    <asp:DropDownList id="relation7" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="oper8" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&gt;" /><asp:ListItem Value="&lt;" /><asp:ListItem Value="&gt;=" /><asp:ListItem Value="&lt;=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:TextBox id="txtTrainExp" runat="server" />
    <asp:DropDownList id="relation8" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="oper9" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:DropDownList id="relation9" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="oper10" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:TextBox id="txtTrainCer" runat="server" />
    <asp:DropDownList id="relation10" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="oper11" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&gt;" /><asp:ListItem Value="&lt;" /><asp:ListItem Value="&gt;=" /><asp:ListItem Value="&lt;=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:TextBox id="txtTrainExamMark" runat="server" />
    <asp:DropDownList id="relation11" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="oper12" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <asp:DropDownList id="relation12" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="relation15" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="relation16" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="relation13" runat="server"><asp:ListItem Value="and" /><asp:ListItem Value="or" /></asp:DropDownList>
    <asp:DropDownList id="oper14" runat="server"><asp:ListItem Value="=" /><asp:ListItem Value="&lt;&gt;" /></asp:DropDownList>
    <input type="hidden" id="Hidden2" runat="server" />
    <input type="hidden" id="Hidden5" runat="server" />
    <input type="hidden" id="Hidden6" runat="server" />
    <input type="hidden" id="Hidden3" runat="server" />
    <input type="hidden" id="Hidden4" runat="server" />
    <input type="hidden" id="hdStartDate" runat="server" />
    <input type="hidden" id="hdStopDate" runat="server" />
    <asp:TextBox id="txtTrainCont" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <asp:DropDownList id="txtTrainMark" runat="server"><asp:ListItem Value="" /><asp:ListItem Value="0" /><asp:ListItem Value="1" /></asp:DropDownList>
    <asp:DropDownList id="txtTrainStatus" runat="server"><asp:ListItem Value="" /><asp:ListItem Value="0" /><asp:ListItem Value="1" /><asp:ListItem Value="2" /></asp:DropDownList>
    <asp:DropDownList id="ddlMultiTables" runat="server" AutoPostBack="true" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择组织单元</a>
    <script type="text/javascript">
      // 组织单元树交回所选节点 "名称~ID~代码~类别"，范围改为所选组织单元
      function f_setUnit(node) { var n = node.split("~"); document.getElementById("hdUnitId").value = n[1]; document.getElementById("txtUnitName").value = n[0]; document.getElementById("hdRadio").value = "select"; }
      // 报表过滤页取本页的高级条件（推断），EmployeeBatchXmlDoc.GetDataSourceByFilter 读作范围："default~权限范围代码,…" 或 "select~组织单元ID"，
      // 勾选考核时加 "~enableApprail!期间ID!客观分!调查分!总分!调整总分"，勾选培训时加 "~enableTrain!" 及十二项（推断：Hidden1、Hidden2 为培训活动、课程的 ID；
      // 树中没有起止日期的输入框，两项为 null）；每项为 运算符*值*AND|OR，没有值时为 null。本页 Page_Load 按 SchemaId 读回前两段
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        var item = function (n, id) { return v(id) == '' ? 'null' : v('oper' + n) + '*' + v(id) + '*' + v('relation' + n).toUpperCase(); };
        var s = v('hdRadio') == 'select' && v('hdUnitId') != '' ? 'select~' + v('hdUnitId') : 'default~<%= RangesCode %>';
        if (document.getElementById('check1').checked)
          s += '~enableApprail!' + [v('Period'), item(1, 'objectMark'), item(2, 'surveyMark'), item(3, 'totalMark'), item(4, 'editMark')].join('!');
        if (document.getElementById('Check2').checked)
          s += '~enableTrain!' + [item(5, 'Hidden1'), item(6, 'Hidden2'), item(7, 'txtRealOutNum'), item(8, 'txtTrainExp'), item(9, 'txtTrainCont'), item(10, 'txtTrainCer'),
            item(11, 'txtTrainExamMark'), item(12, 'txtTrainMark'), item(13, 'txtTrainMarkLevel'), item(14, 'txtTrainStatus'), 'null', 'null'].join('!');
        return s;
      }
      // 考核周期：打开考核周期选择页 EmpSurveySelectPeriod，它的确定把所选周期的 ID、名称写入打开它的页面的 hdPeriodId、txtPeriod，
      // 本页以 Period、selectedPeriod 收下
      function selectPeriod_onclick() { window.open("../Appraisal/EmpSurveySelectPeriod.aspx"); }
      function forward(from, to) {
        Object.defineProperty(document.getElementById(from), "value", {
          get: function () { return document.getElementById(to).value; }, set: function (x) { document.getElementById(to).value = x; } });
      }
      forward("hdPeriodId", "Period");
      forward("txtPeriod", "selectedPeriod");
      // 勾选考核（培训）时才可填它的条件
      function enable(ids, on) { for (var i = 0; i < ids.length; i++) document.getElementById(ids[i]).disabled = !on; }
      function f_click1onClick(id) {
        enable(["selectedPeriod", "objectMark", "surveyMark", "totalMark", "editMark", "oper1", "oper2", "oper3", "oper4", "relation1", "relation2", "relation3", "relation4"],
          document.getElementById("check1").checked);
      }
      function f_click2onClick(id) {
        var ids = ["txtTrainActivity", "txtTrainClass", "txtRealOutNum", "txtTrainExp", "txtTrainCont", "txtTrainCer", "txtTrainExamMark", "txtTrainMark", "txtTrainMarkLevel", "txtTrainStatus"];
        for (var n = 5; n <= 14; n++) ids.push("oper" + n, "relation" + n);
        enable(ids, document.getElementById("Check2").checked);
      }
    </script>
  </form>
</body>
</html>
