<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ActualPeriodList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ActualPeriodList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="ActualPeriodEdit.aspx?mode=edit&amp;id=<%# Eval("ID") %>&amp;examType=<%= ViewState["ExamType"] %>" target="_blank"><%# Eval("Name") %></a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbDrop" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdErrorMsg" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
    <a href="ActualPeriodEdit.aspx?mode=add&amp;examType=<%= ViewState["ExamType"] %>" target="_blank">新增</a>
  </form>
</body>
</html>
