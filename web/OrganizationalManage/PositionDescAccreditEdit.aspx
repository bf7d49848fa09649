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
  <script src="../js/F7.js"></script>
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
    <input type="text" id="txtEditorNames" readonly="readonly" />
    <a href="#" onclick="F7Open('employee', true, 'f_setEditors', '<%= RangesCode %>'); return false;">授权</a>
    <script type="text/javascript">
      // 授权: the employees chosen in the F7 page (within the page's ranges) go ","-joined, as lbCreate splits them, into hdEditorId,
      // their names into the box; lbCreate grants them the writing of position descriptions.
      function f_setEditors(ids, names) {
        document.getElementById("hdEditorId").value = ids.join(",");
        document.getElementById("txtEditorNames").value = names.join(",");
        __doPostBack("lbCreate", "");
      }
    </script>
    <input type="hidden" id="hdSelectedEditorIDs" runat="server" />
    <asp:LinkButton id="lbCreate" runat="server" />
    <asp:LinkButton id="lbBack" runat="server" />
    <input type="hidden" id="hdEditor" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <a href="SetAccreditEditPosition.aspx?EmpID=" target="_blank" onclick="go(this)">编写职位</a>
  </form>
</body>
</html>
