<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.CompetencyRuleSet" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CompetencyRuleSet</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <erp:KDXGrid id="KDXGrid1" runat="server">
      <erp:Header>
        <erp:HeaderColumn Type="select" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
      </erp:Header>
    </erp:KDXGrid>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbSure" runat="server" />
    <a href="javascript:window.open('CompetencyRuleSetCalculator.aspx')">符合程度</a>
  </form>
</body>
</html>
