<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.JobSetting" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>JobSetting</title>
  <script type="text/javascript">
    // The page's unit (OrgUnitID) opens its job system; a user without the right over it gets the view pages only.
    function init_toolbar() { document.getElementById("toolbar").style.display = ""; document.getElementById("readonlytoolbar").style.display = ""; }
    function readonlytoolbar() { document.getElementById("toolbar").style.display = "none"; document.getElementById("readonlytoolbar").style.display = ""; }
    // 职等 (GradeSetting in frmright) calls one of these for its bars (推断 from its code's cases): view only; a referenced
    // system (new or other reference); its own system; the group's, with grade control to open or to lock.
    function gradebars(bars) {
      var d = frames["frmright"].document, all = ["gradeset", "gradesys", "opencontrol", "lockcontrol"];
      for (var i = 0; i < all.length; i++) d.getElementById(all[i]).style.display = bars.indexOf(all[i]) >= 0 ? "" : "none";
    }
    function showgradeviewtoolbar() { gradebars([]); }
    function showgradereftoolbar() { gradebars(["gradesys"]); }
    function showgradesettoolbar() { gradebars(["gradeset", "gradesys"]); }
    function showbusinessgroupgradesettoolbar() { gradebars(["gradeset", "opencontrol"]); }
    function showbusinessgroupgradesetLockGradeControltoolbar() { gradebars(["gradeset", "lockcontrol"]); }
    // 技能 (SkillList) has its buttons in its own rows; the frameset's bar stays as it is.
    function showSkillCategorytoolbar() { init_toolbar(); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <div id="toolbar" style="display:none">
      <a href="JobCategoryList.aspx?OrgUnitID=<%= OrgUnitID %>" target="frmright">职务类别</a>
      <a href="JobFrameSet.aspx?unitid=<%= OrgUnitID %>" target="_blank">职务</a>
      <a href="GradeSetting.aspx?unitid=<%= OrgUnitID %>" target="frmright">职等</a>
      <a href="GradeControl.aspx" target="frmright">职等控制</a>
      <a href="SkillList.aspx" target="frmright">技能</a>
      <a href="JobSystemNew.aspx?unitid=<%= OrgUnitID %>" target="_blank">新建职务体系</a>
      <a href="JobSystemCopyAdd.aspx?unitid=<%= OrgUnitID %>" target="_blank">复制职务体系</a>
      <a href="JobSystemRefPs.aspx?unitid=<%= OrgUnitID %>" target="_blank">引用职务体系</a>
      <a href="JobSystemAllow.aspx?selectedid=<%= OrgUnitID %>" target="_blank">授权</a>
      <a href="JobNewPs.aspx?selectedid=<%= OrgUnitID %>" target="_blank">新建独立职务体系</a>
      <a href="JobCopyPs.aspx?selectedid=<%= OrgUnitID %>" target="_blank">复制上级职务体系</a>
    </div>
    <div id="readonlytoolbar" style="display:none">
      <a href="JobReport.aspx?unitid=<%= OrgUnitID %>" target="frmright">职务报表</a>
      <a href="JobView.aspx?unitid=<%= OrgUnitID %>" target="frmright">任职人员</a>
      <a href="JobViewPosition.aspx?unitid=<%= OrgUnitID %>" target="frmright">职位</a>
      <a href="OccupationList.aspx" target="frmright">职级体系</a>
    </div>
    <kd:KDTreeView id="treeview" runat="server" />
    <iframe name="frmleft" src="JobLeftTree.aspx"></iframe>
    <iframe name="frmright" src="JobReport.aspx?unitid=<%= OrgUnitID %>"></iframe>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
