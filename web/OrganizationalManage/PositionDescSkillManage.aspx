<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionDescSkillManage" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionDescSkillManage</title>
  <script type="text/javascript">
    // The rows carry their key as itemid; a button takes the row last clicked as its last parameter.
    var itemid = "";
    document.onclick = function (e) { var row = e.target.closest("[itemid]"); if (row) itemid = row.getAttribute("itemid"); };
    function go(a) { a.href = a.href.replace(/=[^=]*$/, "=" + itemid); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="PositionList" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="Importance" />
        <asp:BoundColumn DataField="Level" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdPositionID" runat="server" />
    <input type="hidden" id="hdPositionDescID" runat="server" />
    <input type="hidden" id="hdCompanyID" runat="server" />
    <asp:RadioButton id="SelectByPos" runat="server" />
    <asp:RadioButton id="SelectByFree" runat="server" />
    <input type="text" id="txtOwner" runat="server" />
    <input type="hidden" id="hdOwnerId" runat="server" />
    <asp:ImageButton id="Img_OK" runat="server" />
    <asp:Literal id="ltTitle" runat="server" />
    <a href="PositionDescAddSkill.aspx?id=<%= Request.QueryString["PositionID"] %>" target="_blank">新增</a>
    <a href="ModifyPositionDescSkill.aspx?Mode=Edit&amp;PositionID=<%= Request.QueryString["PositionID"] %>&amp;SkillID=" target="_blank" onclick="go(this)">修改</a>
    <a href="DropPositionDeseSkill.aspx?DeleteItemsID=<%= hdPositionDescID.Value %>," target="_blank" onclick="this.href = this.href.replace(/,[^,]*$/, ',' + itemid)">删除</a>
  </form>
</body>
</html>
