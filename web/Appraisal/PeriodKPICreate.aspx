<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PeriodKPICreate" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodKPICreate</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="ltscript" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><asp:Image id="img" runat="server" /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="CategoryName" />
        <asp:BoundColumn DataField="Content" />
        <asp:BoundColumn DataField="Standard" />
        <asp:TemplateColumn><ItemTemplate><asp:HyperLink id="hplLevel" runat="server" Text='<%# Eval("FLevel") %>' /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lknSave" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:ImageButton id="imgBtnSure" runat="server" />
    <input type="hidden" id="hdCodes" runat="server" />
    <input type="hidden" id="hdContents" runat="server" />
    <input type="hidden" id="hdParentIDs" runat="server" />
    <input type="hidden" id="hdKpiIDs" runat="server" />
    <input type="hidden" id="hdLevels" runat="server" />
    <asp:TextBox id="txtComment" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtWeight" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
  </form>
</body>
</html>
