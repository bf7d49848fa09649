<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.BusiItemDetail" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BusiItemDetail</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtName" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:ImageButton id="imgBtnSure" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="BusiItemDrop.aspx?DeleteItemsID=<%# Eval("ID") %>|<%= ViewState["objType"] %>|1|<%= ViewState["busiTypeId"] %>" target="_blank">删除</a>
          <a href="BusiItemDrop.aspx?DeleteItemsID=<%# Eval("ID") %>|<%= ViewState["objType"] %>|2|<%= ViewState["busiTypeId"] %>" target="_blank">禁用</a>
          <a href="BusiItemDrop.aspx?DeleteItemsID=<%# Eval("ID") %>|<%= ViewState["objType"] %>|0|<%= ViewState["busiTypeId"] %>" target="_blank">启用</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
