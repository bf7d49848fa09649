<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ContractTypeOwners" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractTypeOwners</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><%# GetOwnerType(Eval("OwnerType")) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Owner" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbRefresh" runat="server" />
    <input type="hidden" id="hdAllID" runat="server" />
  </form>
</body>
</html>
