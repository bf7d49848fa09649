<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SortSolutionList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SortSolutionList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="SortSolutionModify.aspx?id=<%# Eval("FID") %>&amp;ExamType=<%= Request["ExamType"] %>" target="_blank"><%# Eval("FSortName") %></a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdErrorMsg" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
    <input type="hidden" id="hdFilter" runat="server" />
    <asp:LinkButton id="lbDrop" runat="server" />
    <asp:LinkButton id="lbnQuery" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="SortSolutionCreate.aspx?ExamType=<%= Request["ExamType"] %>" target="_blank">新增</a>
    <a href="SortSolutionSearch.aspx" target="_blank">过滤</a>
  </form>
</body>
</html>
