<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ContractManage" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractManage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="DoSearch" runat="server" />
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
