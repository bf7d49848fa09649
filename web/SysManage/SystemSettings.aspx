<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.SystemSettings" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SystemSettings</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <erp:KDTabStrip id="KDTabStrip1" runat="server" />
    <iframe name="frmSetting" id="frmSetting"></iframe>
    <script type="text/javascript">
      // 各参数类别（Type）的页签依次打开的设置页面，与代码加页签的顺序相同；空项的页面不在本目录
      var settingPages = {
        common: ["SystemSettingEmail.aspx", "SystemSettingWorkFlow.aspx", "SystemSettingSms.aspx", "SystemSettingPwdCtrl.aspx", "SystemSettingAtsFlow.aspx"],
        appraise: ["../AppraisalBase/EssentialityGroupTree.aspx", "../AppraisalBase/LevelScoreGroupTree.aspx?pageType=1", "../AppraisalBase/LevelScoreGroupTree.aspx?pageType=2", "",
          "../AppraisalBase/objectiveevaluatelist.aspx", "", "../AppraisalBase/PlanManagementSheet.aspx", "", "../AppraisalBase/AppraisalSummarySetting.aspx"],
        unitplan: ["SystemSettingPositionPlan.aspx", "SystemSettingJob.aspx", "SystemSettingOrgLevel.aspx", "GroupArchitectureViewSetting.aspx", "PositionSetting.aspx", "SystemSettingPositionF7.aspx"],
        emp: ["InPositionTypeSystemSetting.aspx", "EmployeeCodingSetting.aspx", "NewEmployeeSetting.aspx", "EmployeeWorkTypeSetting.aspx", "OutOfPositionSetting.aspx",
          "SystemSettingDimissionReason.aspx", "EmpStatRule.aspx", "EmployeeServiceYearsLifeRule.aspx", "EmployeeDataRightParmControl.aspx", "HumanAffairSetting.aspx", "JobLevelSystemSetting.aspx"],
        recruit: ["EmploySetting.aspx"],
        attendance: ["SystemSettingVocationType.aspx"],
        pay: ["SynchronizeEmployeeInfoToPay.aspx"],
        systemdataupdate: ["UpdateReportXml.aspx", "SystemSettingUpdateWorkFlow.aspx"],
        schemetype: ["SystemSettingScheme.aspx"],
        workbench: ["SystemSettingWorkbench.aspx", "SystemSettingLoginPage.aspx", "SystemSettingMyFile.aspx", "SystemSettingPosSupply.aspx"]
      };
      var pages = settingPages[(/[?&]Type=([^&]*)/.exec(location.search) || [])[1]] || [];
      // 页签打开其设置页面；选中的页签（update=workflow 时为工作流升级）先打开
      var tabs = document.querySelectorAll("a[href*=KDTabStrip1]");
      for (var i = 0; i < tabs.length && i < pages.length; i++) { tabs[i].href = pages[i]; tabs[i].target = "frmSetting"; }
      var selected = document.getElementsByName("__KDTabStrip1_helper");
      document.getElementById("frmSetting").src = pages[selected.length ? Number(selected[0].value) : 0] || "";
    </script>
  </form>
</body>
</html>
