<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Workflow.ServiceVariantManage" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ServiceVariantManage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn><ItemTemplate><%# GetVariantType(Eval("DataType")) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="IsAllowChange" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="service_ID" runat="server" />
    <input type="hidden" id="variantID" runat="server" />
    <input type="hidden" id="allowDelete" runat="server" />
    <input type="hidden" id="hdSelectedVariantIDs" runat="server" />
    <asp:LinkButton id="lbCreate" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
  </form>
</body>
</html>
