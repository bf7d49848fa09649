<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Workflow.ProcessServiceList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ProcessServiceList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><input type="radio" name="SelectedServiceID" value="<%# Eval("ID") %>" /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn><ItemTemplate><%# ShowDesc(Container.DataItem) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# ShowDictionary(Container.DataItem) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate>
          <a href="ProcessServiceForm.aspx?Mode=edit&amp;ServiceID=<%# Eval("ID") %>" target="_blank">修改</a>
          <a href="ProcessServiceDelete.aspx?DeleteItemsID=<%# Eval("ID") %>" target="_blank">删除</a>
          <a href="ServiceVariantManag.aspx?ServiceId=<%# Eval("ID") %>" target="_blank">业务数据</a>
          <a href="ProcessServiceList2Dict.aspx?ServiceId=<%# Eval("ID") %>" target="_blank">导入数据字典</a>
        </ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbDictionary" runat="server" />
    <a href="ProcessServiceForm.aspx?Mode=new" target="_blank">新建</a>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
