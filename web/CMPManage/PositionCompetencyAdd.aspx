<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.PositionCompetencyAdd" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionCompetencyAdd</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDXGrid id="KDXGridCompetency" runat="server">
      <erp:Header>
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="select" />
        <erp:HeaderColumn Type="select" />
      </erp:Header>
    </erp:KDXGrid>
    <erp:KDXGrid id="KDXGridJob" runat="server" />
    <erp:KDXGrid id="KDXGridPosition" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:LinkButton id="lbCompetency" runat="server" />
    <asp:LinkButton id="lbJob" runat="server" />
    <input type="hidden" id="hdCompetencyIds" runat="server" />
    <input type="hidden" id="hdJobIds" runat="server" />
    <input type="hidden" id="hdRadio" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <erp:KDErpButton id="imgBtnCompetency" runat="server" />
  </form>
</body>
</html>
