<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.AppraisalBase.EssentialityList" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EssentialityList</title>
  <script type="text/javascript">
    // 选中的重要性等级：点击行首序号（KDGrid 以 itemid 给出该行的 ID）
    var selectedid = "";
    document.onclick = function (e) { var a = e.target.closest("[itemid]"); if (a) selectedid = a.getAttribute("itemid"); };
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <erp:KDErpButton id="btn_sure" runat="server" />
    <erp:KDErpButton id="btn_cancel" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="FValue" />
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="Description" />
      </Columns>
    </kd:KDGrid>
    <a href="javascript:window.open('EssentialityEdit.aspx?groupId=<%= Request.QueryString["groupId"] %>')">新增等级</a>
    <a href="javascript:window.open('EssentialityEdit.aspx?groupId=<%= Request.QueryString["groupId"] %>&essentialityId=' + selectedid)">修改等级</a>
    <a href="javascript:window.open('EssentialityDrop.aspx?DeleteItemsID=' + selectedid)">删除等级</a>
  </form>
</body>
</html>
