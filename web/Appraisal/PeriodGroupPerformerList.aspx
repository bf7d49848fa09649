<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PeriodGroupPerformerList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodGroupPerformerList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgPerformerUnit" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgPerformerEmp" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdSelectItemIds" runat="server" />
    <asp:LinkButton id="lbAddPerformer" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
