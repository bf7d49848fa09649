<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ContractInfoManage" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractInfoManage</title>
  <script type="text/javascript">
    // 选中的合同：点击行首序号（KDGrid 以 itemid 给出该行的 ContractID）
    var selectedid = "";
    document.onclick = function (e) { var a = e.target.closest("[itemid]"); if (a) selectedid = a.getAttribute("itemid"); };
    // 标记劳动合同：SettingEmploymentContratct 交回"true"或"false"，所列的合同都按它标记
    function f_setEmploymentContract(value) {
      var ids = [], a = document.querySelectorAll("a[itemid]");
      for (var i = 0; i < a.length; i++) ids.push(a[i].getAttribute("itemid"));
      document.getElementById("hdSetEmploymentContract").value = value;
      document.getElementById("hdContractIds").value = ids.join(",");
      __doPostBack("lbtnSetEmploymentContract", "");
    }
    function f_categoryName() { var n = parent.node; return n ? n.getAttribute("Text") : ""; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="CategoryName" />
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn><ItemTemplate><%# HasFile(Eval("ContentType")) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# ShowExpiration(Eval("Expiration")) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Remark" />
      </Columns>
    </kd:KDGrid>
    <a href="javascript:window.open('ContractInfoForm.aspx?Mode=Add')">新增</a>
    <a href="javascript:window.open('ContractInfoForm.aspx?Mode=Edit&ContractID=' + selectedid)">修改</a>
    <a href="javascript:window.open('ContractInfoDelete.aspx?ItemsID=' + selectedid)">删除</a>
    <a href="javascript:window.open('SearchContractPerson.aspx?ContractID=' + selectedid)">签订人员</a>
    <a href="javascript:window.open('ContractOfEmployeesMutliModifyStep1.aspx?ContractID=' + selectedid)">批量签订</a>

    <a href="javascript:window.open('SettingEmploymentContratct.aspx?contractCategoryName=' + encodeURIComponent(f_categoryName()))">标记劳动合同</a>
    <asp:LinkButton id="DoSearch" runat="server" Text="刷新" />

    <input type="hidden" id="hdSearchCondition" runat="server" />
    <asp:LinkButton id="lbtnSetEmploymentContract" runat="server" />
    <input type="hidden" id="hdSetEmploymentContract" runat="server" />
    <input type="hidden" id="hdContractIds" runat="server" />
  </form>
</body>
</html>
