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
        <asp:TemplateColumn />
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
