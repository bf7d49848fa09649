<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.CompetencyList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CompetencyList</title>
  <script type="text/javascript">
    // 选中的行：点击行首序号（KDGrid 以 itemid 给出该行的 素质指标 ID）
    var selectedid = "";
    document.onclick = function (e) { var a = e.target.closest("[itemid]"); if (a) selectedid = a.getAttribute("itemid"); };
    function f_drop() { document.getElementById("hdSelectedIds").value = selectedid; __doPostBack("lbDrop", ""); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="CategoryCode" />
        <asp:BoundColumn DataField="FullName" />
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="Content" />
        <asp:BoundColumn DataField="LevelName" />
        <asp:BoundColumn DataField="LevelDescription" />
        <asp:BoundColumn DataField="LevelComment" />
        <asp:TemplateColumn><ItemTemplate><%# GetRefString(Eval("IsRef")) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbDrop" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdErrorMsg" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <a href="javascript:window.open('CompetencyEdit.aspx?mode=add&catetoryId=<%= Request["categoryId"] %>')">新增</a>
    <a href="javascript:window.open('CompetencyEdit.aspx?mode=edit&catetoryId=<%= Request["categoryId"] %>&id=' + selectedid)">修改</a>
    <a href="javascript:window.open('CompetencyEdit.aspx?mode=view&id=' + selectedid)">查看</a>
    <a href="javascript:f_drop()">删除</a>
    <a href="javascript:window.open('CompetencyRuleSet.aspx?ids=' + selectedid)">符合度规则</a>
  </form>
</body>
</html>
