<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.PositionCompetencyList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionCompetencyList</title>
  <script type="text/javascript">
    // 选中的行：点击行首序号（KDGrid 以 itemid 给出该行的 职位素质要求的 ID）
    var selectedid = "";
    document.onclick = function (e) { var a = e.target.closest("[itemid]"); if (a) selectedid = a.getAttribute("itemid"); };
    function f_drop() { document.getElementById("hdSelectedIds").value = selectedid; __doPostBack("lbDrop", ""); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FullName" />
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="Content" />
        <asp:BoundColumn DataField="LevelName" />
        <asp:BoundColumn DataField="LevelDescription" />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <asp:DataList id="Datalist1" runat="server" />
    <asp:LinkButton id="lbDrop" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdErrorMsg" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
    <asp:Label id="lbname" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <a href="javascript:window.open('PositionCompetencyAdd.aspx?positionId=<%= Request["positionId"] %>')">新增</a>
    <a href="javascript:window.open('PositionCompetencyAssign.aspx?positionId=<%= Request["positionId"] %>')">批量分配</a>
    <a href="javascript:window.open('PositionCompetencyEdit.aspx?id=' + selectedid)">修改</a>
    <a href="javascript:f_drop()">删除</a>
  </form>
</body>
</html>
