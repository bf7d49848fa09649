<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.AccessoryManage" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AccessoryManage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn><ItemTemplate><%# Eval("Category.Name") %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="CreateDate" />
        <asp:TemplateColumn><ItemTemplate><a href='AsscessoryDownload.aspx?AccessoryID=<%# getID(Eval("ID")) %>'><%# Eval("Filename") %></a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="DoSearch" runat="server" />
    <input type="hidden" id="hdSearchCondition" runat="server" />
    <erp:KDErpButton id="cancel" runat="server" />
    <erp:KDErpButton id="imgsure" runat="server" />
  </form>
</body>
</html>
