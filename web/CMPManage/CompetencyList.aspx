<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.CompetencyList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CompetencyList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="CategoryCode" />
        <asp:BoundColumn DataField="FullName" />
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="Content" />
        <asp:BoundColumn DataField="LevelName" />
        <asp:BoundColumn DataField="LevelDescription" />
        <asp:BoundColumn DataField="LevelComment" />
        <asp:TemplateColumn><ItemTemplate><%# GetRefString(Eval("IsRef")) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbDrop" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <input type="hidden" id="hdErrorMsg" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
  </form>
</body>
</html>
