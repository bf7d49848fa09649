<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.CopyKPIDetail" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CopyKPIDetail</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lknSave" runat="server" />
    <asp:TextBox id="periodName" runat="server" />
    <asp:TextBox id="SolutionName" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <asp:DropDownList id="ddlGroupList" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgKPI" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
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
