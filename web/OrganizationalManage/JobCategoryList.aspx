<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.JobCategoryList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>JobCategoryList</title>
  <script type="text/javascript">
    // The rows carry their key as itemid; a button takes the row last clicked as its last parameter.
    var itemid = "";
    document.onclick = function (e) { var row = e.target.closest("[itemid]"); if (row) itemid = row.getAttribute("itemid"); };
    function go(a) { a.href = a.href.replace(/=[^=]*$/, "=" + itemid); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
      </Columns>
    </kd:KDGrid>
    <asp:Literal id="ltscript" runat="server" />
    <a href="CreateJobCategory.aspx?unitid=<%= Request.QueryString["OrgUnitID"] %>" target="_blank">新建</a>
    <a href="ModifyJobCategory.aspx?jobcategoryid=" target="_blank" onclick="go(this)">修改</a>
    <a href="DropJobCategory.aspx?jobcategoryid=" target="_blank" onclick="go(this)">删除</a>
  </form>
</body>
</html>
