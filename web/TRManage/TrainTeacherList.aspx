<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainTeacherList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainTeacherList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="kdGrid" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="CtgyCode" />
        <asp:BoundColumn DataField="CtgyName" />
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="Type" />
        <asp:BoundColumn DataField="TeacherLevelName" />
        <asp:BoundColumn DataField="ChannelName" />
        <asp:BoundColumn DataField="Cost" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdFilter" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; } };</script>
    <a href="#" onclick="window.open('TrainTeacherEdit.aspx?ctgyid=' + new URLSearchParams(location.search).get('typeid'))">新增</a>
    <a href="#" onclick="window.open('TrainTeacherEdit.aspx?id=' + itemid)">修改</a>
    <a href="#" onclick="window.open('TrainTeacherEvaluteList.aspx?teacherid=' + itemid)">课程评价</a>
    <a href="#" onclick="fetch('ClientGetData.aspx?source=scjs&amp;id=' + itemid).then(function () { location.reload(); })">删除</a>
  </form>
</body>
</html>
