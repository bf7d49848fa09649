<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.OrgUnitFrameset" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>OrgUnitFrameset</title>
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
    <div id="grouptoolbar" style="display:none">
      <a href="CreateCompany.aspx?pid=" target="frmright" onclick="go(this)">新建公司</a>
      <a href="CreateDepartment.aspx?pid=" target="frmright" onclick="go(this)">新建部门</a>
      <a href="ModifyBusinessGroup.aspx?unitid=" target="frmright" onclick="go(this)">修改</a>
    </div>
    <div id="companytoolbar" style="display:none">
      <a href="CreateCompany.aspx?pid=" target="frmright" onclick="go(this)">新建公司</a>
      <a href="CreateDepartment.aspx?pid=" target="frmright" onclick="go(this)">新建部门</a>
      <a href="ModifyCompany.aspx?unitid=" target="frmright" onclick="go(this)">修改</a>
      <a href="ChooseMoveType.aspx?unitid=" onclick="go(this); window.open(this.href); return false;">移动</a>
      <% if (PlanStatus == "1") { %><a href="QuashOrganizationalUnitPlan.aspx?unitid=" target="_blank" onclick="go(this)">撤销</a><% } else { %><a href="QuashOrganizationalUnit.aspx?unitid=" target="_blank" onclick="go(this)">撤销</a><% } %>
    </div>
    <div id="depttoolbar" style="display:none">
      <a href="CreateDepartment.aspx?pid=" target="frmright" onclick="go(this)">新建部门</a>
      <a href="ModifyDepartment.aspx?unitid=" target="frmright" onclick="go(this)">修改</a>
      <a href="ChooseMoveType.aspx?unitid=" onclick="go(this); window.open(this.href); return false;">移动</a>
      <% if (PlanStatus == "1") { %><a href="QuashOrganizationalUnitPlan.aspx?unitid=" target="_blank" onclick="go(this)">撤销</a><% } else { %><a href="QuashOrganizationalUnit.aspx?unitid=" target="_blank" onclick="go(this)">撤销</a><% } %>
    </div>
    <div id="teamtoolbar" style="display:none">
      <a href="ModifyTeam.aspx?unitid=" target="frmright" onclick="go(this)">修改</a>
      <a href="ChooseTeamMoveType.aspx?unitid=" onclick="go(this); window.open(this.href); return false;">移动</a>
    </div>
    <div id="searchbar" style="display:none">
      <input type="text" id="txtKey" />
      <a href="SearchUnitResult.aspx?fid=<%= pramFrameworkId %>&amp;key=" target="frmright" onclick="this.href = this.href.replace(/=[^=]*$/, '=' + encodeURIComponent(txtKey.value))">查找</a>
    </div>
    <% if (IsShowOrgUnitMap) { %><a href="SVGFrame.aspx?type=org">组织架构图</a><% } %>
    <iframe name="frmleft" src="OrgUnitTree.aspx?frameworkid=<%= pramFrameworkId %>&amp;treeviewname=<%= TreeviewName %>&amp;ShowType=<%= pramShowType %>&amp;ShowLevel=<%= pramShowLevel %>&amp;SelectType=<%= pramSelectType %>&amp;SelectedID=<%= pramSelectedID %>&amp;f7Permission=<%= f7Permission %>"></iframe>
    <iframe name="frmright" src="<%= FrmrightUrl %>"></iframe>
  </form>
</body>
</html>
