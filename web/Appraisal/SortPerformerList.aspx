<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SortPerformerList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SortPerformerList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><%# Eval("SolutionName") %> <%# Eval("PeriodName") %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="Name" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbnQuery" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
