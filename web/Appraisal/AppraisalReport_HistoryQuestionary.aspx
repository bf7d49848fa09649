<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalReport_HistoryQuestionary" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalReport_HistoryQuestionary</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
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
        <asp:TemplateColumn />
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
    <kd:KDGrid id="dgPerformerItemList" runat="server" AutoGenerateColumns="false">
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
        <asp:TemplateColumn />
        <asp:TemplateColumn />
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
    <erp:KDTabStrip id="KDTabStrip1" runat="server">
      <ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab />
    </erp:KDTabStrip>
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
