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
        <asp:TemplateColumn><ItemTemplate><a href="PeriodKPICategoryDetail.aspx?categoryId=<%# Eval("KPICategoryID") %>&amp;groupId=<%= _groupId %>" target="_blank"><%# GetKPICategoryName((Guid)Eval("KPICategoryID")) %></a>
          <a href="PeriodKPICategoryDrop.aspx?DeleteItemsID=<%# Eval("ID") %>" target="_blank">删除</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# Transfer((decimal)Eval("Weight")) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdSelectItemIds" runat="server" />
    <input type="hidden" id="hdKPICategoryIds" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:LinkButton id="lbAddKPICategory" runat="server" />
    <a href="PeriodKPICategoryCreate.aspx?groupId=<%= _groupId %>" target="_blank">引入指标类型</a>
    <a href="PeriodKPICategoryUpdate.aspx?periodId=<%= _periodId %>&amp;groupid=<%= _groupId %>" target="_blank">设置类型权重</a>
  </form>
</body>
</html>
