<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.JobList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>JobList</title>
  <script type="text/javascript">
    // The rows carry their key as itemid; a button takes the row last clicked as its last parameter.
    var itemid = "";
    document.onclick = function (e) { var row = e.target.closest("[itemid]"); if (row) itemid = row.getAttribute("itemid"); };
    function go(a) { a.href = a.href.replace(/=[^=]*$/, "=" + itemid); }
    // 顺序号 (the header's javascript:onclick()): the list in the other order (sortType DESC or not), refreshed.
    // A global onclick is also the window's click handler: called with an event it does nothing.
    function onclick(e) {
      if (e) return;
      var s = document.getElementById("sortType");
      s.value = s.value == "DESC" ? "" : "DESC";
      KDGrid_Refresh("dgItemList");
    }
    // 职务转职位: posts chosen in PositionTree (each 确定 adds one, "!" between them) are given the job clicked in the list.
    function f_setPosition(id, name) {
      var ids = document.getElementById("hdSelectedPositionID"), names = document.getElementById("txtPositions");
      if (("!" + ids.value + "!").indexOf("!" + id + "!") >= 0) return;
      ids.value += (ids.value ? "!" : "") + id;
      names.value += (names.value ? "，" : "") + name;
    }
    function f_jobToPosition() {
      document.getElementById("hdJobID").value = itemid;
      __doPostBack("lbJobToPosition", "");
    }
    // After 职务转职位: the job's posts.
    function showJobToPosition(jobid) {
      document.getElementById("hdSelectedPositionID").value = "";
      window.open("JobViewPosition.aspx?unitid=<%= m_unitid %>&jobid=" + jobid);
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="Description" />
        <asp:BoundColumn DataField="Index" />
      </Columns>
    </kd:KDGrid>
    <asp:DropDownList id="ddl_jobs" runat="server" />
    <input type="hidden" id="lbHasJobType" runat="server" />
    <input type="hidden" id="hdSelectedPositionID" runat="server" />
    <input type="hidden" id="hdJobID" runat="server" />
    <asp:LinkButton id="lbJobToPosition" runat="server" />
    <input type="hidden" id="sortType" runat="server" />
    <!-- shown by the frameset's toolbar functions (parent.showjobtoolbar() and the others that the code hands it) -->
    <span id="jobtoolbar" style="display:none">
      <a href="CreateJob.aspx?jobidunitid=" target="_blank" onclick="this.href = this.href.replace(/=[^=]*$/, '=' + document.getElementById('ddl_jobs').value + ',<%= m_unitid %>')">新建职务</a>
      <a href="ModifyJob.aspx?unitid=<%= m_unitid %>&amp;selectedid=" target="_blank" onclick="go(this)">修改</a>
      <a href="DropJob.aspx?unitid=<%= m_unitid %>&amp;DeleteItemsID=" target="_blank" onclick="go(this)">删除</a>
      <a href="JobLevel.aspx?selectedid=" target="_blank" onclick="go(this)">职级</a>
      职位 <input type="text" id="txtPositions" readonly="readonly" /> <a href="PositionTree.aspx" onclick="window.open(this.href); return false;">选择职位</a>
      <a href="javascript:f_jobToPosition()">职务转职位</a>
    </span>
    <span id="viewtoolbar" style="display:none">
      <a href="JobView.aspx?unitid=<%= m_unitid %>&amp;jobid=" target="_blank" onclick="go(this)">任职人员</a>
      <a href="JobViewPosition.aspx?unitid=<%= m_unitid %>&amp;jobid=" target="_blank" onclick="go(this)">职位</a>
    </span>
  </form>
  <script type="text/javascript"><asp:Literal id="ltwinload" runat="server" /></script>
</body>
</html>
