<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SolutionList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SolutionList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:LinkButton id="lbPerformerSearch" runat="server" />
    <asp:LinkButton id="lbCloseSolution" runat="server" />
    <input type="hidden" id="performerSearchKeyword" runat="server" />
    <input type="hidden" id="closeSolutions" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="SolutionModify.aspx?id=<%# Eval("ID") %>&amp;ExamType=<%= Request["ExamType"] %>"><%# Eval("Name") %></a>
          <a href="SolutionDrop.aspx?DeleteItemsID=<%# Eval("ID") %>" target="_blank">删除</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdFilter" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="SolutionCreate.aspx?ExamType=<%= Request["ExamType"] %>" target="_blank">新增</a>
    <a href="SolutionSearch.aspx?Type=<%= Request["ExamType"] == "1" ? "" : "SolutionList" %>" target="_blank">过滤</a>
    <a href="SolutionMemberSearch.aspx?ExamType=<%= Request["ExamType"] %>" target="_blank">查找考核对象</a>
  </form>
</body>
</html>
