<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ActualDetailAdd1" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ActualDetailAdd1</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <erp:KDErpButton id="btn_next_1" runat="server" />
    <asp:TextBox id="txtPeriodName" runat="server" />
    <input type="hidden" id="hdPeriodId" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:LinkButton id="lbSearch" runat="server" />
    <input type="hidden" id="hdSelectedFields" runat="server" />
    <erp:KDXGrid id="KDXGrid1" runat="server" />
    <input type="hidden" id="examType" runat="server" />
    <input type="hidden" id="hdBusi" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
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
