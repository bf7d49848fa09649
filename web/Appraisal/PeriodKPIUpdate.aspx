<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PeriodKPIUpdate" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodKPIUpdate</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDXGrid id="KDXGrid1" runat="server">
      <erp:Header>
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbSure" runat="server" />
  </form>
</body>
</html>
