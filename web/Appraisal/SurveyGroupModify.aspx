<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SurveyGroupModify" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SurveyGroupModify</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:CheckBox id="survey_checkbox_a" runat="server" />
    <asp:CheckBox id="survey_checkbox_b" runat="server" />
    <asp:CheckBox id="survey_checkbox_c" runat="server" />
    <asp:CheckBox id="survey_checkbox_d" runat="server" />
    <asp:CheckBox id="survey_checkbox_e" runat="server" />
    <asp:CheckBox id="survey_checkbox_f" runat="server" />
    <asp:CheckBox id="survey_checkbox_1" runat="server" />
    <asp:CheckBox id="survey_checkbox_2" runat="server" />
    <asp:CheckBox id="survey_checkbox_3" runat="server" />
    <asp:CheckBox id="survey_checkbox_4" runat="server" />
    <asp:CheckBox id="survey_checkbox_5" runat="server" />
    <asp:CheckBox id="survey_checkbox_g" runat="server" />
    <asp:CheckBox id="survey_checkbox_6" runat="server" />
    <asp:CheckBox id="survey_checkbox_7" runat="server" />
    <asp:CheckBox id="survey_checkbox_8" runat="server" />
    <asp:CheckBox id="survey_checkbox_9" runat="server" />
    <asp:CheckBox id="survey_checkbox_10" runat="server" />
    <asp:CheckBox id="checkbox_1" runat="server" />
    <asp:CheckBox id="checkbox_2" runat="server" />
    <asp:CheckBox id="checkbox_3" runat="server" />
    <asp:CheckBox id="checkbox_4" runat="server" />
    <asp:CheckBox id="checkbox_5" runat="server" />
    <asp:CheckBox id="checkbox_6" runat="server" />
    <asp:CheckBox id="checkbox_7" runat="server" />
    <asp:CheckBox id="checkbox_8" runat="server" />
    <asp:CheckBox id="checkbox_9" runat="server" />
    <asp:CheckBox id="checkbox_10" runat="server" />
    <asp:CheckBox id="checkbox_11" runat="server" />
    <asp:CheckBox id="checkbox_12" runat="server" />
    <asp:CheckBox id="checkbox_13" runat="server" />
    <asp:CheckBox id="checkbox_14" runat="server" />
    <asp:CheckBox id="checkbox_15" runat="server" />
    <asp:CheckBox id="checkbox_16" runat="server" />
    <asp:CheckBox id="checkbox_17" runat="server" />
    <asp:CheckBox id="checkboxViewPlan_1" runat="server" />
    <asp:CheckBox id="checkboxViewPlan_2" runat="server" />
    <asp:CheckBox id="checkboxViewPlan_3" runat="server" />
    <asp:CheckBox id="checkboxViewPlan_4" runat="server" />
    <asp:CheckBox id="checkboxViewPlan_5" runat="server" />
    <asp:CheckBox id="checkboxViewPlan_6" runat="server" />
    <asp:CheckBox id="checkboxViewPlan_7" runat="server" />
    <asp:CheckBox id="checkboxViewPlan_8" runat="server" />
    <asp:CheckBox id="checkboxViewPlan_9" runat="server" />
    <asp:CheckBox id="checkboxViewPlan_10" runat="server" />
    <asp:CheckBox id="checkboxViewPlan_11" runat="server" />
    <asp:CheckBox id="checkboxViewPlan_12" runat="server" />
    <asp:CheckBox id="checkboxViewPlan_13" runat="server" />
    <asp:CheckBox id="checkboxViewPlan_14" runat="server" />
    <asp:CheckBox id="checkboxViewPlan_15" runat="server" />
    <asp:CheckBox id="checkboxViewPlan_16" runat="server" />
    <asp:CheckBox id="checkboxViewPlan_17" runat="server" />
    <asp:TextBox id="txt_survey_a_weight" runat="server" />
    <asp:TextBox id="txt_survey_b_weight" runat="server" />
    <asp:TextBox id="txt_survey_c_weight" runat="server" />
    <asp:TextBox id="txt_survey_d_weight" runat="server" />
    <asp:TextBox id="txt_survey_e_weight" runat="server" />
    <asp:TextBox id="txt_survey_f_weight" runat="server" />
    <asp:TextBox id="txt_survey_1_weight" runat="server" />
    <asp:TextBox id="txt_survey_2_weight" runat="server" />
    <asp:TextBox id="txt_survey_3_weight" runat="server" />
    <asp:TextBox id="txt_survey_4_weight" runat="server" />
    <asp:TextBox id="txt_survey_5_weight" runat="server" />
    <asp:TextBox id="txt_survey_g_weight" runat="server" />
    <asp:TextBox id="txt_survey_6_weight" runat="server" />
    <asp:TextBox id="txt_survey_7_weight" runat="server" />
    <asp:TextBox id="txt_survey_8_weight" runat="server" />
    <asp:TextBox id="txt_survey_9_weight" runat="server" />
    <asp:TextBox id="txt_survey_10_weight" runat="server" />
    <asp:TextBox id="txt_survey_a_name" runat="server" />
    <asp:TextBox id="txt_survey_b_name" runat="server" />
    <asp:TextBox id="txt_survey_c_name" runat="server" />
    <asp:TextBox id="txt_survey_d_name" runat="server" />
    <asp:TextBox id="txt_survey_e_name" runat="server" />
    <asp:TextBox id="txt_survey_f_name" runat="server" />
    <asp:TextBox id="txt_survey_1_name" runat="server" />
    <asp:TextBox id="txt_survey_2_name" runat="server" />
    <asp:TextBox id="txt_survey_3_name" runat="server" />
    <asp:TextBox id="txt_survey_4_name" runat="server" />
    <asp:TextBox id="txt_survey_5_name" runat="server" />
    <asp:TextBox id="txt_survey_g_name" runat="server" />
    <asp:TextBox id="txt_survey_6_name" runat="server" />
    <asp:TextBox id="txt_survey_7_name" runat="server" />
    <asp:TextBox id="txt_survey_8_name" runat="server" />
    <asp:TextBox id="txt_survey_9_name" runat="server" />
    <asp:TextBox id="txt_survey_10_name" runat="server" />
    <input type="hidden" id="survey_questionary_a" runat="server" />
    <input type="hidden" id="survey_questionary_b" runat="server" />
    <input type="hidden" id="survey_questionary_c" runat="server" />
    <input type="hidden" id="survey_questionary_d" runat="server" />
    <input type="hidden" id="survey_questionary_e" runat="server" />
    <input type="hidden" id="survey_questionary_f" runat="server" />
    <input type="hidden" id="survey_questionary_1" runat="server" />
    <input type="hidden" id="survey_questionary_2" runat="server" />
    <input type="hidden" id="survey_questionary_3" runat="server" />
    <input type="hidden" id="survey_questionary_4" runat="server" />
    <input type="hidden" id="survey_questionary_5" runat="server" />
    <input type="hidden" id="survey_questionary_g" runat="server" />
    <input type="hidden" id="survey_questionary_6" runat="server" />
    <input type="hidden" id="survey_questionary_7" runat="server" />
    <input type="hidden" id="survey_questionary_8" runat="server" />
    <input type="hidden" id="survey_questionary_9" runat="server" />
    <input type="hidden" id="survey_questionary_10" runat="server" />
    <input type="hidden" id="survey_performer_list_1" runat="server" />
    <input type="hidden" id="survey_performer_list_2" runat="server" />
    <input type="hidden" id="survey_performer_list_3" runat="server" />
    <input type="hidden" id="survey_performer_list_4" runat="server" />
    <input type="hidden" id="survey_performer_list_5" runat="server" />
    <input type="hidden" id="survey_performer_list_6" runat="server" />
    <input type="hidden" id="survey_performer_list_7" runat="server" />
    <input type="hidden" id="survey_performer_list_8" runat="server" />
    <input type="hidden" id="survey_performer_list_9" runat="server" />
    <input type="hidden" id="survey_performer_list_10" runat="server" />
    <asp:Label id="lbAssigner1" runat="server" />
    <asp:Label id="lbAssigner2" runat="server" />
    <asp:Label id="lbAssigner3" runat="server" />
    <asp:Label id="lbAssigner4" runat="server" />
    <asp:Label id="lbAssigner5" runat="server" />
    <asp:Label id="lbAssigner6" runat="server" />
    <asp:Label id="lbAssigner7" runat="server" />
    <asp:Label id="lbAssigner8" runat="server" />
    <asp:Label id="lbAssigner9" runat="server" />
    <asp:Label id="lbAssigner10" runat="server" />
    <asp:Panel id="panel_b" runat="server" />
    <asp:Panel id="panel_c" runat="server" />
    <asp:TextBox id="txt_survey_name" runat="server" />
    <asp:CheckBox id="chkDefaultFlag" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <a href="QuestionaryListTree.aspx" target="_blank">选择问卷</a>
    <a href="SurveyGroupUnitTree.aspx?ExamType=<%= ViewState["ExamType"] %>&amp;solutionId=<%= solutionId %>" target="_blank">选择组织单元</a>
    <a href="SurveyCheckerSetting.aspx" target="_blank">设置参评人员</a>
    <a href="EmployeeSetting.aspx" target="_blank">选择参评人员</a>
  </form>
</body>
</html>
