<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ReadKPICategoryDetail" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReadKPICategoryDetail</title>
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
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
