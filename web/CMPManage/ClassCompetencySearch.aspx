<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.ClassCompetencySearch" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ClassCompetencySearch</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><%# GetFullName(Eval("CategoryID")) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="Content" />
        <asp:TemplateColumn><ItemTemplate><%# GetStandard(Eval("ID")) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgItemListEmployee" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="UName" />
        <asp:BoundColumn DataField="PName" />
        <asp:BoundColumn DataField="EName" />
        <asp:BoundColumn DataField="RequireLevelName" />
        <asp:BoundColumn DataField="RealLevelName" />
        <asp:BoundColumn DataField="MatchName" />
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
