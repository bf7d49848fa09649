<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.AccessoryManage" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AccessoryManage</title>
  <script type="text/javascript">
    // 选中的文档：点击行首序号（KDGrid 以 itemid 给出该行的 ID）
    var selectedid = "";
    document.onclick = function (e) { var a = e.target.closest("[itemid]"); if (a) selectedid = a.getAttribute("itemid"); };
    // 查找：AccessorySearch 交回"名称~类别~日期"
    function f_search(condition) { document.getElementById("hdSearchCondition").value = condition; __doPostBack("DoSearch", ""); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn><ItemTemplate><%# Eval("Category.Name") %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="CreateDate" />
        <asp:TemplateColumn><ItemTemplate><a href='AsscessoryDownload.aspx?AccessoryID=<%# getID(Eval("ID")) %>'><%# Eval("Filename") %></a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <a href="javascript:window.open('AccessoryForm.aspx?Mode=Add&CategoryID=<%= Request["CategoryID"] %>')">新增</a>
    <a href="javascript:window.open('AccessoryForm.aspx?Mode=Edit&CategoryID=<%= Request["CategoryID"] %>&AccessoryID=' + selectedid)">修改</a>

    <a href="javascript:window.open('AccDeleteFileIndex.aspx?ItemsID=' + selectedid)">删除</a>
    <a href="javascript:window.open('AccessorySearch.aspx?mode=Accessory')">查找</a>
    <asp:LinkButton id="DoSearch" runat="server" Text="刷新" />

    <input type="hidden" id="hdSearchCondition" runat="server" />
    <erp:KDErpButton id="cancel" runat="server" />
    <erp:KDErpButton id="imgsure" runat="server" />
  </form>
</body>
</html>
