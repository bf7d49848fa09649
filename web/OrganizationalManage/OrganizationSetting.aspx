<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.OrganizationSetting" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>OrganizationSetting</title>
  <script type="text/javascript">
    // The unit pages in frmright call push_command with the toolbar that fits the unit and the user's right.
    function push_command(command) { eval(command); }
    function showtoolbar(id) {
      var bars = ["grouptoolbar", "companytoolbar", "depttoolbar", "teamtoolbar", "searchbar"];
      for (var i = 0; i < bars.length; i++) document.getElementById(bars[i]).style.display = bars[i] == id ? "" : "none";
    }
    function showgrouptoolbar() { showtoolbar("grouptoolbar"); }
    function showcompanytoolbar() { showtoolbar("companytoolbar"); }
    function showdepttoolbar() { showtoolbar("depttoolbar"); }
    function searchtoolbar() { showtoolbar("searchbar"); }
    function showteamtoolbar() { showtoolbar("teamtoolbar"); }
    // A toolbar link takes the unit shown in frmright as its last parameter.
    function go(a) { a.href = a.href.replace(/=[^=]*$/, "=" + /unitid=([^&]*)/i.exec(frmright.location.search)[1]); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <div id="grouptoolbar" style="display:none">
      <a href="CreateCompany.aspx?pid=" target="frmright" onclick="go(this)">新建公司</a>
      <a href="CreateDepartment.aspx?pid=" target="frmright" onclick="go(this)">新建部门</a>
      <a href="ModifyBusinessGroup.aspx?unitid=" target="frmright" onclick="go(this)">修改</a>
      <a href="OrgUnitHistory.aspx?OrgUnitID=" target="frmright" onclick="go(this)">历史记录</a>
      <a href="OrgUnitChangingHistory.aspx?OrgUnitID=" target="frmright" onclick="go(this)">变更历史</a>
    </div>
    <div id="companytoolbar" style="display:none">
      <a href="CreateCompany.aspx?pid=" target="frmright" onclick="go(this)">新建公司</a>
      <a href="CreateDepartment.aspx?pid=" target="frmright" onclick="go(this)">新建部门</a>
      <a href="ModifyCompany.aspx?unitid=" target="frmright" onclick="go(this)">修改</a>
      <a href="ChooseMoveType.aspx?unitid=" onclick="go(this); window.open(this.href); return false;">移动</a>
      <a href="QuashOrganizationalUnit.aspx?unitid=" target="_blank" onclick="go(this)">撤销</a>
      <a href="OrgUnitHistory.aspx?OrgUnitID=" target="frmright" onclick="go(this)">历史记录</a>
      <a href="OrgUnitChangingHistory.aspx?OrgUnitID=" target="frmright" onclick="go(this)">变更历史</a>
    </div>
    <div id="depttoolbar" style="display:none">
      <a href="CreateDepartment.aspx?pid=" target="frmright" onclick="go(this)">新建部门</a>
      <a href="ModifyDepartment.aspx?unitid=" target="frmright" onclick="go(this)">修改</a>
      <a href="ChooseMoveType.aspx?unitid=" onclick="go(this); window.open(this.href); return false;">移动</a>
      <a href="QuashOrganizationalUnit.aspx?unitid=" target="_blank" onclick="go(this)">撤销</a>
      <a href="OrgUnitHistory.aspx?OrgUnitID=" target="frmright" onclick="go(this)">历史记录</a>
      <a href="OrgUnitChangingHistory.aspx?OrgUnitID=" target="frmright" onclick="go(this)">变更历史</a>
    </div>
    <div id="teamtoolbar" style="display:none">
      <a href="ModifyTeam.aspx?unitid=" target="frmright" onclick="go(this)">修改</a>
      <a href="ChooseTeamMoveType.aspx?unitid=" onclick="go(this); window.open(this.href); return false;">移动</a>
    </div>
    <div id="searchbar" style="display:none">
      <input type="text" id="txtKey" />
      <a href="SearchUnitResult.aspx?fid=efd9de08-df92-48c9-9ad4-adfdbf66af2b&amp;key=" target="frmright" onclick="this.href = this.href.replace(/=[^=]*$/, '=' + encodeURIComponent(txtKey.value))">查找</a>
    </div>
    <ie:TreeView id="treeview" runat="server" />
    <iframe name="frmright" src="OrgWelcome.aspx"></iframe>
    <script type="text/javascript">// IE's navigate(url), which the code's script calls on this frame
      frmright.navigate = function (url) { frmright.location.href = url; };</script>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
