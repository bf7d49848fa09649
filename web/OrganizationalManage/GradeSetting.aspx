<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.GradeSetting" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>GradeSetting</title>
  <script type="text/javascript">
    // The rows carry their key as itemid; a button takes the row last clicked as its last parameter.
    var itemid = "";
    document.onclick = function (e) { var row = e.target.closest("[itemid]"); if (row) itemid = row.getAttribute("itemid"); };
    function go(a) { a.href = a.href.replace(/=[^=]*$/, "=" + itemid); }
    function MsgWindow(url) { open(url); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Index" />
        <asp:BoundColumn DataField="Name" />
      </Columns>
    </kd:KDGrid>
    <asp:Literal id="lbPsMsg" runat="server" />
    <asp:HyperLink id="hplNum" runat="server" />
    <asp:HyperLink id="hplSubject" runat="server" />
    <!-- the bars that the frameset's grade toolbar functions show (parent.showgradesettoolbar() and the others) -->
    <asp:LinkButton id="lbSort" Text="排序" runat="server" />
    <span id="gradeset" style="display:none">
      <a href="InsertGrade.aspx?unitid=<%= Request.QueryString["unitid"] %>&amp;GradeSystemID=<%= GradeSystemID %>" target="_blank">插入职等</a>
      <a href="ModifyGrade.aspx?gradeid=" target="_blank" onclick="go(this)">修改</a>
      <a href="DropGrade.aspx?DeleteItemsID=" target="_blank" onclick="go(this)">删除</a>
      <a href="GradeRangeSetting.aspx?unitid=<%= Request.QueryString["unitid"] %>&amp;GradeSystemID=<%= GradeSystemID %>" target="_blank">职等范围</a>
    </span>
    <span id="gradesys" style="display:none">
      <a href="GradeSystemNew.aspx?unitid=<%= Request.QueryString["unitid"] %>" target="_blank">新建职等体系</a>
      <a href="SetGradeSystemRefGs.aspx?unitid=<%= Request.QueryString["unitid"] %>" target="_blank">引用职等体系</a>
    </span>
    <span id="opencontrol" style="display:none"><asp:LinkButton id="lbOpenControl" Text="启用职等控制" runat="server" /></span>
    <span id="lockcontrol" style="display:none"><asp:LinkButton id="lbLockControl" Text="关闭职等控制" runat="server" /></span>
  </form>
  <script type="text/javascript"><asp:Literal id="ltwinload" runat="server" /></script>
</body>
</html>
