<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.GatherPeriodSolutions" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>GatherPeriodSolutions</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="PeriodName" />
        <asp:TemplateColumn><ItemTemplate><%# Eval("ValidFrom", "{0:yyyy-MM-dd}") %> - <%# Eval("ValidTo", "{0:yyyy-MM-dd}") %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="SolutionName" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="Category" />
      </Columns>
    </kd:KDGrid>
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="hdSolutionID" runat="server" />
    <input type="hidden" id="hdOldPeriodID" runat="server" />
    <input type="hidden" id="hdNewGatherPeriodID" runat="server" />
    <input type="hidden" id="hdNewGatherPeriodName" runat="server" />
    <input type="hidden" id="hdCategory" runat="server" />
    <input type="hidden" id="hdValidFrom" runat="server" />
    <input type="hidden" id="hdValidTo" runat="server" />
    <asp:LinkButton id="lbRedirect" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
