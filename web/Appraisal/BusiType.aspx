<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.BusiTypeObject" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BusiTypeObject</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtName" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:ImageButton id="imgBtnSure" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <input type="hidden" id="hdSelect" runat="server" />
    <input type="hidden" id="hdWhere" runat="server" />
    <input type="hidden" id="hdSort" runat="server" />
    <input type="hidden" id="hdAdvance" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="Description" />
        <asp:TemplateColumn><ItemTemplate><%# IsForbid(Eval("IsForbid").ToString()) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
