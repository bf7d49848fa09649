<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionDescAccreditEdit" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionDescAccreditEdit</title>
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
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdEditorId" runat="server" />
    <input type="hidden" id="hdSelectedEditorIDs" runat="server" />
    <asp:LinkButton id="lbCreate" runat="server" />
    <asp:LinkButton id="lbBack" runat="server" />
    <input type="hidden" id="hdEditor" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <a href="SetAccreditEditPosition.aspx?EmpID=" target="_blank" onclick="go(this)">编写职位</a>
  </form>
</body>
</html>
