<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.GatherPeriodsList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>GatherPeriodsList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FCode" />
        <asp:TemplateColumn><ItemTemplate><a href="GatherPeriodAdd.aspx?periodID=<%# Eval("FID") %>" target="_blank"><%# Eval("FName") %></a>
          <a href="GatherPeriodDrop.aspx?DeletePeriodsID=<%# Eval("FID") %>" target="_blank">删除</a>
          <a href="GatherPeriodSolutions.aspx?PeriodID=<%# Eval("FID") %>" target="_blank">关联的方案</a>
          <a href="GatherPeriodCollect.aspx?PeriodID=<%# Eval("FID") %>" target="_blank">关联的汇总方案</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# Eval("FStartDate", "{0:yyyy-MM-dd}") %> - <%# Eval("FEndDate", "{0:yyyy-MM-dd}") %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# GetTimeSpanName(Container.DataItem) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="FDescription" />
      </Columns>
    </kd:KDGrid>
    <a href="GatherPeriodAdd.aspx" target="_blank">新增</a>
  </form>
</body>
</html>
