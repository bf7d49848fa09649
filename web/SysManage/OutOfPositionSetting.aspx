<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.OutOfPositionSetting" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>OutOfPositionSetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Table id="Table" runat="server" />
    <asp:LinkButton id="lbsave" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <erp:KDContainer id="KDContainerInPos" runat="server" />
    <erp:KDContainer id="KDContainerOutPos" runat="server" />
    <erp:KDContainer id="KDContainerDimission" runat="server" />
    <erp:KDContainer id="KDContainerRetire" runat="server" />
    <erp:KDXGrid id="inpos" runat="server"><erp:Header><erp:HeaderColumn /><erp:HeaderColumn /></erp:Header></erp:KDXGrid>
    <erp:KDXGrid id="outpos" runat="server"><erp:Header><erp:HeaderColumn /><erp:HeaderColumn /></erp:Header></erp:KDXGrid>
    <erp:KDXGrid id="dimission" runat="server"><erp:Header><erp:HeaderColumn /><erp:HeaderColumn /></erp:Header></erp:KDXGrid>
    <erp:KDXGrid id="retire" runat="server"><erp:Header><erp:HeaderColumn /><erp:HeaderColumn /></erp:Header></erp:KDXGrid>
  </form>
</body>
</html>
