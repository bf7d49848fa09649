<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PropBusinessGroup" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PropBusinessGroup</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="lbname" runat="server" />
    <asp:Label id="lbareacnt" runat="server" />
    <asp:Label id="lbcompanycnt" runat="server" />
    <asp:Label id="lballcompanycnt" runat="server" />
    <a href="OrgUnitDetail.aspx?unitID=<%= BusinessGroupID %>"><asp:Label id="lballpositioncnt" runat="server" /></a>
    <asp:Label id="lbCorp" runat="server" />
    <asp:DataList id="dlarea" runat="server" />
    <asp:DataList id="dlcompany" runat="server" />
    <asp:Label id="lbcreatetime" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Label id="lbSelfCode" runat="server" />
    <asp:Label id="lbUnitCode" runat="server" />
    <asp:Label id="lbUnitLevel" runat="server" />
    <asp:Label id="lbTrade" runat="server" />
    <asp:Label id="lbEconomyCategory" runat="server" />
    <asp:Label id="lbEmployeeNum" runat="server" />
    <asp:Label id="lbInPositionNum" runat="server" />
    <asp:Label id="lbTel" runat="server" />
    <asp:Label id="lbFax" runat="server" />
    <asp:Label id="lbaddress" runat="server" />
    <asp:Label id="lbPostCode" runat="server" />
    <asp:Label id="lbEmail" runat="server" />
    <asp:TextBox id="txtDesc" runat="server" />
    <hr:OrganizationalSingletonInfoControl id="singletonview" runat="server" />
    <hr:OrganizationalMultiViewerControl id="MultiViewerControl" runat="server" />
    <asp:DataList id="dlUnitPrincipal" runat="server" />
    <input type="hidden" id="hdSalarySyn" runat="server" />
  </form>
</body>
</html>
