<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionTitleSetting" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionTitleSetting</title>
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
        <asp:BoundColumn DataField="CategoryName" />
        <asp:BoundColumn DataField="SpecialityName" />
        <asp:BoundColumn DataField="LevelName" />
        <asp:BoundColumn DataField="Description" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbrefstandard" runat="server" />
    <input type="hidden" id="refstandard" runat="server" />
    <a href="CreatePositionTitle.aspx" target="_blank">新建</a>
    <a href="ModifyPositionTitle.aspx?id=" target="_blank" onclick="go(this)">修改</a>
    <a href="DropPositionTitle.aspx?DeleteItemsID=" target="_blank" onclick="go(this)">删除</a>
    <a href="PositionTitleSetDefault.aspx" target="_blank">默认职称体系</a>
    <a href="PositionTitleTypeList.aspx">职称类别</a>
    <a href="PositionTitleLevelList.aspx">职称级别</a>
  </form>
</body>
</html>
