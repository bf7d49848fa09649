<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.SetAccreditEditPosition" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SetAccreditEditPosition</title>
  <script type="text/javascript">
    // The rows carry their key as itemid; a button takes the row last clicked as its last parameter.
    var itemid = "";
    document.onclick = function (e) { var row = e.target.closest("[itemid]"); if (row) itemid = row.getAttribute("itemid"); };
    function go(a) { a.href = a.href.replace(/=[^=]*$/, "=" + itemid); }
    // PositionTree's 确定: the post the employee may write the description of (hdPositionId), added at once (lbCreate).
    function f_setPosition(id, name) { document.getElementById("hdPositionId").value = id; __doPostBack("lbCreate", ""); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="Emp" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="Name" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdPositionId" runat="server" />
    <input type="hidden" id="hdSelectedPositionIDs" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <asp:LinkButton id="lbCreate" runat="server" /> <a href="PositionTree.aspx" onclick="window.open(this.href); return false;">新增</a>
    <asp:LinkButton id="lbRefresh" runat="server" />
    <a href="DeleteAccreditEditPosition.aspx?EmpID=<%= EmpID %>&amp;DeleteItemsID=" target="_blank" onclick="go(this)">删除</a>
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
