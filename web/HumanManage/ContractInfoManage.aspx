<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ContractInfoManage" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractInfoManage</title>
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
    <asp:LinkButton id="DoSearch" runat="server" />
    <input type="hidden" id="hdSearchCondition" runat="server" />
    <asp:LinkButton id="lbtnSetEmploymentContract" runat="server" />
    <input type="hidden" id="hdSetEmploymentContract" runat="server" />
    <input type="hidden" id="hdContractIds" runat="server" />
  </form>
</body>
</html>
