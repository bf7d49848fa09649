<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ContractManage" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractManage</title>
  <script type="text/javascript">
    // 选中的职员合同：点击行首序号（KDGrid 以 itemid 给出该行的 ID）
    var selectedid = "";
    document.onclick = function (e) { var a = e.target.closest("[itemid]"); if (a) selectedid = a.getAttribute("itemid"); };
    function f_contract(mode) { window.open("ContractForm.aspx?Mode=" + mode + "&ContractID=" + selectedid + "&EmployeeID=<%= EmployeeID %>"); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <a href="javascript:window.open('ContractForm.aspx?Mode=add&EmployeeID=<%= EmployeeID %>')">新增</a>
    <a href="javascript:f_contract('edit')">修改</a>
    <a href="javascript:f_contract('continue')">续签</a>
    <a href="javascript:f_contract('change')">变更</a>
    <a href="javascript:f_contract('end')">终止</a>
    <a href="javascript:f_contract('break')">解除</a>
    <a href="javascript:window.open('ContractDelete.aspx?ItemsID=' + selectedid)">删除</a>
    <asp:LinkButton id="DoSearch" runat="server" Text="刷新" />

    <input type="hidden" id="hdSearchCondition" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><%# ShowDefaultSingletonValue(Eval("IsDefaultSingletonValue")) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="SerialNo" />
        <asp:BoundColumn DataField="ContractName" />
        <asp:BoundColumn DataField="ContractCategoryName" />
        <asp:TemplateColumn><ItemTemplate><%# GetSignatureDate(Eval("SignatureDate")) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="BeginDate" />
        <asp:BoundColumn DataField="EndDate" />
        <asp:TemplateColumn><ItemTemplate><%# GetTerminateDate(Eval("TerminateDate")) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# HasFile(Eval("ContractID")) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="ContractStatusName" />
        <asp:BoundColumn DataField="Remark" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
