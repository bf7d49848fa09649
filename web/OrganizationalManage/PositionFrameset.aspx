<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionFrameset" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionFrameset</title>
  <script type="text/javascript">
    // The position and unit pages in frmright call push_command with the toolbar that fits the user's right.
    function push_command(command) { eval(command); }
    function showtoolbar(id) {
      var bars = ["positiontoolbar", "newpositiontoolbar", "searchbar"];
      for (var i = 0; i < bars.length; i++) document.getElementById(bars[i]).style.display = bars[i] == id ? "" : "none";
    }
    function showpositiontoolbar() { showtoolbar("positiontoolbar"); }
    function shownewposittoolbar() { showtoolbar("newpositiontoolbar"); }
    function searchtoolbar() { showtoolbar("searchbar"); }
    // A toolbar link takes the position (pid) or the unit (unitid) shown in frmright as its last parameter;
    // a new position in a unit is made with orgUnit=true.
    function go(a) {
      var key = /(pid|unitid)=([^&]*)/i.exec(frmright.location.search);
      a.href = a.href.replace(/=[^=]*$/, "=" + key[2]);
      if (key[1].toLowerCase() == "unitid" && a.href.indexOf("CreatePosition") >= 0) a.href = a.href.replace("?", "?orgUnit=true&");
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <div id="newpositiontoolbar" style="display:none">
      <% if (PlanStatus == "true") { %><a href="PositionPlan_Add.aspx?id=" target="frmright" onclick="go(this)">新建职位</a><% } else { %><a href="CreatePosition.aspx?id=" target="frmright" onclick="go(this)">新建职位</a><% } %>
    </div>
    <div id="positiontoolbar" style="display:none">
      <% if (PlanStatus == "true") { %><a href="PositionPlan_Add.aspx?id=" target="frmright" onclick="go(this)">新建职位</a><% } else { %><a href="CreatePosition.aspx?id=" target="frmright" onclick="go(this)">新建职位</a><% } %>
      <% if (PlanStatus == "true") { %><a href="PositionPlan_Edit.aspx?id=" target="frmright" onclick="go(this)">修改</a><% } else { %><a href="ModifyPosition.aspx?id=" target="frmright" onclick="go(this)">修改</a><% } %>
      <% if (PlanStatus == "true") { %><a href="DropPositionPlan.aspx?id=" target="_blank" onclick="go(this)">删除</a><% } else { %><a href="DropPosition.aspx?id=" target="_blank" onclick="go(this)">删除</a><% } %>
      <a href="MovePosition.aspx?pid=" target="frmright" onclick="go(this)">移动</a>
      <a href="ChoosePositionMoveType.aspx?pid=" onclick="go(this); window.open(this.href); return false;">排序</a>
      <a href="PositionDescriptionSetting.aspx?pdid=" target="frmright" onclick="go(this)">职位说明书</a>
      <a href="PositionPlan.aspx?menu=positionsystem&amp;positionID=" target="_blank" onclick="go(this)">人员配置</a>
      <a href="PositionPositionSettingProperty.aspx?positionID=" target="frmright" onclick="go(this)">编制</a>
      <a href="PositionOwnerList.aspx?positionID=" target="frmright" onclick="go(this)">任职人员</a>
      <a href="PositionHistory.aspx?PositionID=" target="frmright" onclick="go(this)">任职历史</a>
      <a href="PositionChangingHistory.aspx?PositionID=" target="frmright" onclick="go(this)">变更历史</a>
    </div>
    <div id="searchbar" style="display:none">
      <input type="text" id="txtKey" />
      <a href="SearchPositionResult.aspx?key=" target="frmright" onclick="this.href = this.href.replace(/=[^=]*$/, '=' + encodeURIComponent(txtKey.value))">查找</a>
    </div>
    <iframe name="frmleft" src="AddNewPosition.aspx"></iframe>
    <iframe name="frmright" src="<%= FrmrightUrl %>"></iframe>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
