<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.AppraisalBase.EssentialityList" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EssentialityList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <erp:KDErpButton id="btn_sure" runat="server" />
    <erp:KDErpButton id="btn_cancel" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
