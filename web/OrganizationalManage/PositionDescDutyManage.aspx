<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionDescDutyManage" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionDescDutyManage</title>
  <script type="text/javascript">
    // PositionTree's 确定: the post whose duties are copied (txtOwner, hdOwnerId). The code's script names the form
    // PositionDescDutyManage.
    function f_setPosition(id, name) { document.getElementById("txtOwner").value = name; document.getElementById("hdOwnerId").value = id; }
  </script>
</head>
<body>
  <form id="PositionDescDutyManage" runat="server">
    <asp:DropDownList id="PositionList" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="SerialNo" />
        <asp:BoundColumn DataField="Description" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdPositionID" runat="server" />
    <asp:RadioButton id="SelectByPos" runat="server" />
    <asp:RadioButton id="SelectByFree" runat="server" />
    <input type="text" id="txtOwner" runat="server" /> <a href="PositionTree.aspx" onclick="window.open(this.href); return false;">选择职位</a>
    <input type="hidden" id="hdOwnerId" runat="server" />
    <asp:Literal id="ltTitle" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <erp:KDErpButton id="btnNewCopy" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
