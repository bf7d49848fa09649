<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SolutionModify" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SolutionModify</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:RegularExpressionValidator id="Validator4" runat="server" ControlToValidate="txtName" />
    <asp:RegularExpressionValidator id="Validator3" runat="server" ControlToValidate="txtName" />
    <asp:RegularExpressionValidator id="Validator2" runat="server" ControlToValidate="txtName" />
    <asp:RegularExpressionValidator id="Validator6" runat="server" ControlToValidate="txtName" />
    <asp:RequiredFieldValidator id="Validator1" runat="server" ControlToValidate="txtName" />
    <asp:RequiredFieldValidator id="Validator7" runat="server" ControlToValidate="txtName" />
    <asp:RequiredFieldValidator id="Validator5" runat="server" ControlToValidate="txtName" />
    <asp:CheckBox id="chkPercent" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Label id="PeriodSendDownText" runat="server" />
    <input type="hidden" id="hdSenddownFlag" runat="server" />
    <input type="hidden" id="hdScoreOverrun" runat="server" />
    <input type="checkbox" id="chkNotViewSelf" runat="server" />
    <input type="checkbox" id="chkNotViewAssigner" runat="server" />
    <input type="hidden" id="hdAssigners" runat="server" />
    <input type="hidden" id="hdWeightOverrun" runat="server" />
    <input type="hidden" id="hdOldWeightOverrun" runat="server" />
    <asp:TextBox id="txtAssigners" runat="server" />
    <input type="hidden" id="tabIndex" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtSequence" runat="server" />
    <asp:TextBox id="txtCompany" runat="server" />
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">选择所属组织单元</a>
    <script type="text/javascript">
      // OrgUnitTree's 确定 hands the unit as "name~id~…": the solution's 所属组织单元 (txtCompany, company_id).
      function f_setUnit(node) { var n = node.split("~"); document.getElementById("txtCompany").value = n[0]; document.getElementById("company_id").value = n[1]; }
    </script>
    <input type="checkbox" id="appraiseMethod_objective" runat="server" />
    <input type="checkbox" id="appraiseMethod_survey" runat="server" />
    <asp:DropDownList id="ddlTimeSpan" runat="server" />
    <input type="hidden" id="solution_valid_from" runat="server" />
    <input type="hidden" id="solution_valid_to" runat="server" />
    <input type="hidden" id="arraySerializeText" runat="server" />
    <input type="hidden" id="objectid" runat="server" />
    <input type="hidden" id="removePositionArrayText" runat="server" />
    <input type="hidden" id="periodDeletedList" runat="server" />
    <input type="hidden" id="hdExistInvalidationPosition" runat="server" />
    <input type="hidden" id="hdExistAppraisalPeriod" runat="server" />
    <input type="hidden" id="hdSolutionClosed" runat="server" />
    <input type="hidden" id="hdKPICategoryAndSendType" runat="server" />
    <input type="hidden" id="hdWorkflowControlType" runat="server" />
    <input type="hidden" id="hdKPICategoryAndSendTypeNew" runat="server" />
    <input type="hidden" id="hdKPICategoryAndSendTypeOld" runat="server" />
    <input type="hidden" id="hdWorkflowControlTypeNew" runat="server" />
    <input type="hidden" id="hdScoreMetric" runat="server" />
    <input type="hidden" id="hdAlertEmpIds" runat="server" />
    <input type="hidden" id="hdAlertPositionIds" runat="server" />
    <input type="hidden" id="hdAlertUnitIds" runat="server" />
    <input type="hidden" id="hdCurrUseKPICategory" runat="server" />
    <input type="hidden" id="hdIsQueryObject" runat="server" />
    <input type="hidden" id="hdCurObjectType" runat="server" />
    <input type="hidden" id="hdFormulaId" runat="server" />
    <input type="hidden" id="hdPeriodKPIId" runat="server" />
    <input type="hidden" id="hdPeriodID" runat="server" />
    <input type="hidden" id="hdSelectedNames" runat="server" />
    <input type="hidden" id="hdSelectedTypes" runat="server" />
    <input type="hidden" id="hdSelectedObjectIDs" runat="server" />
    <input type="hidden" id="hdObjectiveWeightType" runat="server" />
    <input type="hidden" id="company_id" runat="server" />
    <asp:RadioButtonList id="rbnObjectiveCreateMode" runat="server" />
    <asp:RadioButtonList id="rbnIsEditTotalScore" runat="server" />
    <kd:KDGrid id="dgPositionList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn><ItemTemplate><%# intExamType == 1 ? "<a href=\"SolutionEmployeeEdit.aspx?SolutionId=" + SolutionId + "&amp;ftype=0&amp;performerid=" + Eval("ID") + "\" target=\"_blank\">组织单元负责人</a> <a href=\"UnitManagerSetting.aspx?performerid=" + Eval("ObjectID") + "\" target=\"_blank\">负责人任职人员</a>" : "" %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><a href="SolutionEmployeeEdit.aspx?SolutionId=<%= SolutionId %>&amp;ftype=1&amp;performerid=<%# Eval("ID") %>&amp;fObjectTypes=<%# Eval("FObjectType") %>" target="_blank">指定目标下达人</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><a href="SolutionEmployeeEdit.aspx?SolutionId=<%= SolutionId %>&amp;ftype=2&amp;performerid=<%# Eval("ID") %>&amp;fObjectType=<%# Eval("FObjectType") %>" target="_blank">指定等级确定人</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgGroupList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="PeriodGroupMaintain.aspx?periodid=<%= ddlPeriod.SelectedValue %>&amp;groupid=<%# Eval("ID") %>" target="_blank">修改</a>
          <a href="PeriodGroupObjectiveList.aspx?periodid=<%= ddlPeriod.SelectedValue %>&amp;groupid=<%# Eval("ID") %>&amp;examtype=<%= intExamType %>&amp;currentperiodstatus=<%= CurrentPeriodStatus %>&amp;periodsendDowntype=<%= PeriodSendDownType %>&amp;useessentialitydesc=<%= UseEssentialityDesc %>&amp;kpicategoryandsendtypenew=<%= hdKPICategoryAndSendTypeNew.Value %>" target="_blank">设置分组目标</a>
          <a href="PeriodGroupPerformerList.aspx?periodid=<%= ddlPeriod.SelectedValue %>&amp;groupid=<%# Eval("ID") %>&amp;examtype=<%= intExamType %>" target="_blank">设置考核对象</a>
          <a href="PeriodKPICategoryList.aspx?periodId=<%= ddlPeriod.SelectedValue %>&amp;groupid=<%# Eval("ID") %>" target="_blank">指标类型</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgSurveyGroupList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="SurveyGroupModify.aspx?solutionId=<%= SolutionId %>&amp;groupId=<%# Eval("ID") %>&amp;ExamType=<%= intExamType %>&amp;companyCode=<%= UnitCode %>&amp;existAppraisalPeriod=<%= hdExistAppraisalPeriod.Value %>" target="_blank"><%# Eval("Name") %></a>
          <a href="SurveyGroupDrop.aspx?selectedIds=<%# Eval("ID") %>&amp;ExamType=<%= intExamType %>" target="_blank">删除</a>
          <a href="SurveyGroupCheckerManager.aspx?SolutionID=<%= SolutionId %>&amp;groupID=<%# Eval("ID") %>" target="_blank">评价人</a>
          <a href="SurveyGroupEmployeeManage.aspx?solutionId=<%= SolutionId %>&amp;groupId=<%# Eval("ID") %>&amp;ExamType=<%= intExamType %>" target="_blank">评价对象</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgPeriodList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="PeriodModify.aspx?periodId=<%# Eval("ID") %>&amp;ExamType=<%= intExamType %>" target="_blank">修改</a>
          <a href="PeriodDrop.aspx?DeleteItemsID=<%# Eval("ID") %>&amp;solutionid=<%= SolutionId %>" target="_blank">删除</a>
          <a href="PeriodStart.aspx?periodid=<%# Eval("ID") %>" target="_blank">启动</a>
          <a href="PeriodStop.aspx?periodid=<%# Eval("ID") %>" target="_blank">停止</a>
          <a href="PeriodReset.aspx?periodid=<%# Eval("ID") %>" target="_blank">重置</a>
          <a href="SolutionNotIncludeEmployeeSetting.aspx?SolutionId=<%= SolutionId %>&amp;periodID=<%# Eval("ID") %>" target="_blank">不参评人员</a>
          <a href="SolutionWorkflowSelectForm.aspx?SolutionID=<%= SolutionId %>&amp;PeriodId=<%# Eval("ID") %>&amp;schemeID=<%# Eval("FConfigureItemSchemeID") %>" target="_blank">预览评估表</a></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgWorkflow" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="SolutionProcessPositionManage.aspx?solutionId=<%= SolutionId %>&amp;processId=<%# Eval("Id") %>" target="_blank">职位</a>
          <a href="SolutionProcessDrop.aspx?solutionid=<%= SolutionId %>&amp;selectedIds=<%# Eval("Id") %>" target="_blank">删除</a>
          <a href="AppraisalActivityViewRightEdit.aspx?processId=<%# Eval("Id") %>&amp;OperationType=AppraisalFlowRightControl_point" target="_blank">评分查看</a>
          <a href="AppraisalActivityViewRightEdit.aspx?processId=<%# Eval("Id") %>&amp;OperationType=AppraisalFlowRightControl_result" target="_blank">得分查看</a>
          <a href="AppraisalActivityViewRightEdit.aspx?processId=<%# Eval("Id") %>&amp;OperationType=AppraisalFlowRightControl_summary" target="_blank">评语查看</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgAppealWorkflow" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <asp:TextBox id="txtMiniScore" runat="server" />
    <asp:TextBox id="txtMaxScore" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <asp:Label id="labScoreMetric" runat="server" />
    <asp:TextBox id="txtSolutionMetric" runat="server" />
    <asp:TextBox id="txtEditRange" runat="server" />
    <asp:TextBox id="txtEditMin" runat="server" />
    <asp:TextBox id="txtEditMax" runat="server" />
    <asp:TextBox id="txtAppraiseMethod_objective" runat="server" />
    <asp:TextBox id="txtAppraiseMethod_survey" runat="server" />
    <asp:RadioButton id="rbFromTo" runat="server" />
    <asp:RadioButton id="rbRange" runat="server" />
    <asp:RadioButton id="rbNolimit" runat="server" />
    <asp:RadioButton id="rbLevelScore" runat="server" />
    <asp:RadioButton id="rbLevelScoreFromTo" runat="server" />
    <asp:LinkButton id="lknSave" runat="server" />
    <asp:LinkButton id="lknSave360" runat="server" Text="保存360度评估设置" OnClientClick="document.getElementById('chks').value = ['chk10', 'chk20', 'chk21', 'chk22'].map(function (id) { return document.getElementById(id).checked; }).join(',');" />
    <asp:LinkButton id="lknRemovePosition" runat="server" Text="删除考核对象" OnClientClick="return f_removePositions();" />
    <script type="text/javascript">
      // A click marks a row of a list (its itemid), a second click unmarks it.
      document.addEventListener("click", function (e) { var r = e.target.closest && e.target.closest("tr[itemid]"); if (r) r.classList.toggle("chosen"); });
      function f_marked(grid) { return [].slice.call(document.querySelectorAll("#" + grid + " tr.chosen[itemid]")); }
      // 删除考核对象: the marked performers' record IDs (","), and with "^" their names, object types and object IDs, in the same order.
      function f_removePositions() {
        var rows = f_marked("dgPositionList"), set = function (id, v) { document.getElementById(id).value = v; };
        set("removePositionArrayText", rows.map(function (r) { return r.getAttribute("itemid"); }).join(","));
        set("hdSelectedNames", rows.map(function (r) { return r.cells[1].textContent.trim(); }).join("^"));
        set("hdCurObjectType", rows.map(function (r) { return r.getAttribute("fObjectType"); }).join("^"));
        set("hdSelectedTypes", rows.map(function (r) { return r.getAttribute("fObjectType"); }).join("^"));
        set("hdSelectedObjectIDs", rows.map(function (r) { return r.getAttribute("ObjectID"); }).join("^"));
        return rows.length > 0;
      }
      // 删除分组: the marked evaluation-object group.
      function f_deleteGroup() { var rows = f_marked("dgGroupList"); document.getElementById("hdGroupId").value = rows.length ? rows[0].getAttribute("itemid") : ""; return rows.length > 0; }
    </script>
    <style>tr.chosen { background: #fae9b0; }</style>
    <asp:LinkButton id="lknAddPosition" runat="server" />
    <asp:LinkButton id="lknAddEmployee" runat="server" Text="增加职员考核对象" OnClientClick="F7Open('employee', true, 'f_addEmployees', rangesCode); return false;" />
    <asp:LinkButton id="lknAddUnit" runat="server" Text="增加组织单元考核对象" OnClientClick="F7Open('orgunit', true, 'f_addUnits', rangesCode); return false;" />
    <asp:LinkButton id="lbSetUnitManager" runat="server" Text="设置组织单元负责人" OnClientClick="return f_unitManager();" />
    <script type="text/javascript">
      var rangesCode = "<%= RangesCode %>", unitForManager = "";
      function f_call(source, body, next) { var x = new XMLHttpRequest(); x.open("POST", "ClientGetData.aspx?source=" + source); x.onload = function () { next(x.responseText); }; x.send("<r>" + body + "</r>"); }
      // F7（职员，可多选）交回的职员成为考核对象（ClientGetData）：所选周期中已在考核的不加；其职位已是考核对象时问是否移去职位（推断的提示）；
      // 加上后 hdAlertEmpIds 为这些职员（逗号相隔），allowalert 为 true，lbRefresh 重列考核对象
      var solutionId = "<%= SolutionId %>", periodId = "<%= ddlPeriod.SelectedValue %>";
      function f_addEmployees(ids) {
        if (!periodId) { f_addPerformers(ids.join(",")); return; }
        f_call("getAddOrNotEmps&periodID=" + periodId, solutionId + "^" + ids.join(","), function (r) {
          r = r.split("|");
          if (r[1]) alert("以下职员在所选周期中已在考核，不能增加：" + r[1]);
          if (r[0]) f_addPerformers(r[0]);
        });
      }
      function f_addPerformers(ids) {
        f_call("getEmpPerformer", solutionId + "^" + ids, function (positions) {
          var remove = positions && confirm("职位【" + positions + "】已是考核对象，是否移去这些职位，改为考核所选职员？") ? "1" : "0";
          f_call("addEmpDelPosition", solutionId + "^" + ids + "^" + remove, function (ok) {
            if (ok != "true") { alert("增加考核对象失败！"); return; }
            document.getElementById("hdAlertEmpIds").value = ids;
            document.getElementById("allowalert").value = "true";
            __doPostBack("lbRefresh", "");
          });
        });
      }
      // F7（组织单元，可多选）交回的单元成为考核对象：arraySerializeText 为“单元 ID~名称|…”（UnitArrayDeserialize 的格式），由 lknAddUnit 加上
      function f_addUnits(ids, names) {
        document.getElementById("arraySerializeText").value = ids.map(function (id, i) { return id + "~" + names[i]; }).join("|");
        __doPostBack("lknAddUnit", "");
      }
      // 设置组织单元负责人：所点的组织单元考核对象行（其 ObjectID），F7（职员，单选）交回的负责人，hdUnitManager 为“职员 ID|单元 ID|职员所在职位 ID”
      function f_unitManager() {
        var rows = f_marked("dgPositionList");
        if (!rows.length) { alert("请选择组织单元！"); return false; }
        unitForManager = rows[0].getAttribute("ObjectID");
        F7Open('employee', false, 'f_setUnitManager', rangesCode);
        return false;
      }
      function f_setUnitManager(ids, names, fullnames, positions) {
        document.getElementById("hdUnitManager").value = ids[0] + "|" + unitForManager + "|" + (positions && positions[0] || "");
        __doPostBack("lbSetUnitManager", "");
      }
    </script>
    <asp:LinkButton id="lbProcess" runat="server" />
    <asp:LinkButton id="lbProcessDrop" runat="server" />
    <asp:LinkButton id="lknRemovePeriod" runat="server" />
    <asp:LinkButton id="lbPeriod" runat="server" />
    <asp:LinkButton id="lbSurveyGroup" runat="server" />
    <asp:LinkButton id="lbKPI" runat="server" />
    <asp:LinkButton id="lbEmployeeSearch" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <asp:LinkButton id="lbInsertFormula" runat="server" />
    <asp:LinkButton id="lbDeleteFormula" runat="server" />
    <asp:LinkButton id="lbDoSender" runat="server" />
    <input type="button" value="下达" onclick="f_senddown()" />
    <script type="text/javascript">
      // 统一下达所选周期各分组的指标（ClientGetData?source=senddownobjective；已下达时 sendType=again 重新下达），成功后 lbDoSender 记下已下达
      function f_senddown() {
        var x = new XMLHttpRequest();
        x.open("GET", "ClientGetData.aspx?source=senddownobjective&periodid=<%= ddlPeriod.SelectedValue %>&employeeid=<%= CurrentEmployee.ID %>&solutionid=<%= SolutionId %>&examtype=<%= intExamType %>&isuseessentiality=<%= UseEssentialityDesc %>" + (<%= PeriodSendDownType %> == 1 ? "&sendType=again" : ""), false);
        x.send();
        if (x.responseText != "true") { alert(x.responseText); return; }
        document.getElementById("hdSenddownFlag").value = "1";
        __doPostBack("lbDoSender", "");
      }
    </script>
    <asp:LinkButton id="lbUnDoSender" runat="server" />
    <asp:RadioButtonList id="rbnWeekPlan" runat="server" />
    <a href="../MyPlan/MyPlanDelete.aspx?solutionID=<%= SolutionId %>" target="_blank">删除过程管理记录</a>
    <asp:RadioButtonList id="rbnObjectiveWeightType" runat="server" />
    <asp:RadioButton id="AssessmentMode1" runat="server" />
    <asp:RadioButton id="AssessmentMode2" runat="server" />
    <asp:RadioButton id="AssessmentMode3" runat="server" />
    <asp:RadioButton id="AssessmentMode4" runat="server" />
    <asp:RadioButton id="AssessmentMode5" runat="server" />
    <asp:RadioButton id="AssessmentMode6" runat="server" />
    <asp:RadioButtonList id="rbnIsWorkflow" runat="server" />
    <asp:DropDownList id="drdWeekPlanInterval" runat="server" />
    <asp:DropDownList id="ddlPeriod" runat="server" />
    <asp:CheckBox id="chkEssentialityGroup" runat="server" />
    <asp:DropDownList id="ddlEssentialityGroup" runat="server" />
    <asp:DropDownList id="ddlLevelScoreGroup" runat="server" />
    <asp:DropDownList id="ddlAppLevelList" runat="server" />
    <asp:TextBox id="txtSolutionType" runat="server" />
    <input type="radio" id="chk10" name="chkSurvey" runat="server" />
    <input type="radio" id="chk20" name="chkSurvey" runat="server" />
    <input type="radio" id="chk21" name="chkSurveyMark" runat="server" />
    <input type="radio" id="chk22" name="chkSurveyMark" runat="server" />
    <input type="hidden" id="chks" runat="server" />
    <input type="hidden" id="hdSurveyMustMark" runat="server" />
    <input type="hidden" id="hdSurveySelfMark" runat="server" />
    <input type="hidden" id="allowalert" runat="server" />
    <input type="hidden" id="hdAppLevelConfirmMode" runat="server" />
    <input type="hidden" id="hdOldAppLevelConfirmMode" runat="server" />
    <input type="hidden" id="hdIsHaveChange" runat="server" />
    <input type="hidden" id="hdappLevelInputMode" runat="server" />
    <input type="hidden" id="hdAppLevelGroupId" runat="server" />
    <input type="hidden" id="hdSubordinateView" runat="server" />
    <input type="hidden" id="hdSubmitMode" runat="server" />
    <input type="hidden" id="hdUnitManager" runat="server" />
    <input type="hidden" id="hdCustomSequence" runat="server" />
    <input type="hidden" id="hdForewarn" runat="server" />
    <input type="hidden" id="hdSelfViewControl" runat="server" />
    <asp:Panel id="summaryPanel" runat="server" />
    <asp:Panel id="summaryPanel_unit" runat="server" />
    <input type="hidden" id="hdGroupId" runat="server" />
    <asp:LinkButton id="lbDeleteGroupRecord" runat="server" Text="删除分组" OnClientClick="return f_deleteGroup();" />
    <a href="PeriodAdd.aspx?solutionId=<%= SolutionId %>&amp;ExamType=<%= intExamType %>" target="_blank">新增周期</a>
    <a href="PeriodGroupMaintain.aspx?periodid=<%= ddlPeriod.SelectedValue %>" target="_blank">新增分组</a>
    <a href="SurveyGroupCreate.aspx?solutionId=<%= SolutionId %>&amp;ExamType=<%= intExamType %>&amp;companyCode=<%= UnitCode %>&amp;existAppraisalPeriod=<%= hdExistAppraisalPeriod.Value %>" target="_blank">新增评价分组</a>
    <a href="SurveyGroupEmployeeSearch.aspx?ExamType=<%= intExamType %>" target="_blank">查找评价对象</a>
    <a href="../WorkflowEnactment/CreateEvateProcessWizard_Step1.aspx?solutionid=<%= SolutionId %>&amp;appconfirmmode=<%= AppConfirmMode %>" target="_blank">新建考核流程</a>
    <a href="APObjectiveProcActivitySet.aspx?solutionId=<%= SolutionId %>" target="_blank">考核流程节点</a>
    <a href="SurveyTypeModify.aspx" target="_blank">评价关系名词</a>
    <a href="APObjectiveGroupFrame.aspx?periodId=<%= ddlPeriod.SelectedValue %>&amp;examtype=<%= intExamType %>" target="_blank">复制评价分组</a>
  </form>
</body>
</html>
