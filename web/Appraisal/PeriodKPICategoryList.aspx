<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PeriodKPICategoryList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodKPICategoryList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><%# GetKPICategoryName((Guid)Eval("KPICategoryID")) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# Transfer((decimal)Eval("Weight")) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:Literal id="ltscript" runat="server" />
    <input type="hidden" id="hdSelectItemIds" runat="server" />
    <input type="hidden" id="hdKPICategoryIds" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:LinkButton id="lbAddKPICategory" runat="server" />
  </form>
</body>
</html>
