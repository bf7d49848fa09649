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
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
