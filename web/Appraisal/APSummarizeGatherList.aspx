<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.APSummarizeGatherList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>APSummarizeGatherList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="AppraiseSummarize.aspx?gatherperiodid=<%# Eval("FGatherPeriodID") %>&amp;performerId=<%= ddlPerformers.SelectedValue %>" target="_blank"><%# Eval("FName") %></a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <asp:DropDownList id="ddlPerformers" runat="server" />
    <a href="APAddGatherPeriodSummarize.aspx" target="_blank">新建</a>
  </form>
</body>
</html>
