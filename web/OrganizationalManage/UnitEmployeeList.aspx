<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.UnitEmployeeList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UnitEmployeeList</title>
  <script type="text/javascript">
    // The rows carry their key as itemid (and the employee's position as positionid); a button takes the row last clicked as its last parameter.
    var itemid = "";
    var positionid = "";
    document.onclick = function (e) { var row = e.target.closest("tr[itemid]"); if (row) { itemid = row.getAttribute("itemid"); positionid = row.getAttribute("positionid"); } };
    function go(a) { a.href = a.href.replace(/=[^=]*$/, "=" + itemid); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:DropDownList id="drpunitlevel" runat="server" />
    <input type="hidden" id="choosedlevel" runat="server" />
    <a href="QueryUnitEmp.aspx?cate=e2u&amp;type=<%= type %>&amp;guid=" onclick="go(this)">所属组织单元</a>
    <a href="QueryUnitEmp.aspx?cate=e2p&amp;type=<%= type %>&amp;guid=&amp;positionid=" onclick="this.href = 'QueryUnitEmp.aspx?cate=e2p&amp;type=<%= type %>&amp;guid=' + itemid + '&amp;positionid=' + positionid">职位详细</a>
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
