<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ItemDetail" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ItemDetail</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_sure_1" runat="server" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:Label id="txtName" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:ImageButton id="imgBtnSure" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <asp:Label id="txtCode" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn><ItemTemplate><a href="ItemDrop.aspx?DeleteItemsID=<%# Eval("ID") %>">删除</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
