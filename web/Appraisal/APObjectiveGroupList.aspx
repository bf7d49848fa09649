<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.APObjectiveGroupList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>APObjectiveGroupList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtperiodName" runat="server" />
    <asp:TextBox id="txtSolutionName" runat="server" />
    <kd:KDGrid id="dgGroupList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="Remark" />
        <asp:TemplateColumn><ItemTemplate><%# GetDefaultString(Convert.ToInt32(Eval("DefaultFlag"))) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
