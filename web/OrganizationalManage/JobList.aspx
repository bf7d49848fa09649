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
    <a href="CreateJob.aspx?jobidunitid=" target="_blank" onclick="this.href = this.href.replace(/=[^=]*$/, '=' + document.getElementById('ddl_jobs').value + ',<%= m_unitid %>')">新建职务</a>
    <a href="ModifyJob.aspx?unitid=<%= m_unitid %>&amp;selectedid=" target="_blank" onclick="go(this)">修改</a>
    <a href="DropJob.aspx?unitid=<%= m_unitid %>&amp;DeleteItemsID=" target="_blank" onclick="go(this)">删除</a>
    <a href="JobLevel.aspx?selectedid=" target="_blank" onclick="go(this)">职级</a>
    <a href="JobView.aspx?unitid=<%= m_unitid %>&amp;jobid=" target="_blank" onclick="go(this)">任职人员</a>
    <a href="JobViewPosition.aspx?unitid=<%= m_unitid %>&amp;jobid=" target="_blank" onclick="go(this)">职位</a>
  </form>
  <script type="text/javascript"><asp:Literal id="ltwinload" runat="server" /></script>
</body>
</html>
