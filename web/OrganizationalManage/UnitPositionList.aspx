<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.UnitPositionList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UnitPositionList</title>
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
    <asp:DropDownList id="drppositionlevel" AutoPostBack="true" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="FullName" />
        <asp:BoundColumn DataField="Number" />
        <asp:BoundColumn DataField="NowNumber" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="choosedlevel" runat="server" />
    <input type="hidden" id="unitcode" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="QueryUnitEmp.aspx?cate=p2u&amp;type=<%= type %>&amp;guid=" onclick="go(this)">所属组织单元</a>
  </form>
</body>
</html>
