<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ActualDetailAdd2" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ActualDetailAdd2</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <erp:KDErpButton id="btn_next_1" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:LinkButton id="lbSelectEmployee" runat="server" />
    <input type="hidden" id="hdSelectedEmloyee" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <asp:Literal id="ltscript" runat="server" />
    <input type="hidden" id="examType" runat="server" />
    <input type="hidden" id="busiType" runat="server" />
  </form>
</body>
</html>
