<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.APObjectiveGroupSelect" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>APObjectiveGroupSelect</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgGroupList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="Remark" />
        <asp:TemplateColumn><ItemTemplate><%# GetDefaultString(Convert.ToInt32(Eval("DefaultFlag"))) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdSchemeID" runat="server" />
    <input type="hidden" id="hdSelectedIDs" runat="server" />
    <input type="hidden" id="hdReplace" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <erp:KDErpButton id="cancel" runat="server" />
    <erp:KDErpButton id="imgsure" runat="server" />
  </form>
</body>
</html>
