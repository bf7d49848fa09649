<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainClassList" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainClassList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn1" runat="server" OnClientClick="f_ok(); return false;" />
    <erp:KDErpButton id="imgBtn2" runat="server" OnClientClick="if (top.opener) top.close(); return false;" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="PlanHours" />
        <asp:BoundColumn DataField="FFileDownloadUrl" />
        <asp:BoundColumn DataField="IsPublic" />
        <asp:BoundColumn DataField="Type" />
      </Columns>
    </kd:KDGrid>
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; } };</script>
    <script type="text/javascript">
      // 确定：课程类别树（TrainClassTypeTree）作为课程选择窗口打开时，把所点的课程（行的 itemid、itemName）交给打开它的页面的 f_setClass
      function f_ok() { var o = top.opener; if (!o || !o.f_setClass || !row) return; o.f_setClass(itemid, row.getAttribute("itemName")); top.close(); }
    </script>
    <script>function hrefclick(id) { open('AttachDown.aspx?id=' + id); }</script>
    <a href="#" onclick="window.open('TrainClassEdit.aspx' + location.search)">新增</a>
    <a href="#" onclick="window.open('TrainClassEdit.aspx?id=' + itemid)">修改</a>
    <a href="#" onclick="window.open('TrainClassViewContent.aspx?id=' + itemid)">查看内容</a>
    <a href="#" onclick="fetch('ClientGetData.aspx?source=sckc&amp;id=' + itemid).then(function () { location.reload(); })">删除</a>
  </form>
</body>
</html>
