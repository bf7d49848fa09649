<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.BusinessGroupDetail" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BusinessGroupDetail</title>
  <script type="text/javascript">
    function employeedetail(id) { location.href = '../HumanManage/InfoMain.aspx?emid=' + id; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lbname" runat="server" />
    <asp:Label id="lbareacnt" runat="server" />
    <asp:Label id="lbcompanycnt" runat="server" />
    <asp:Label id="lbCorp" runat="server" />
    <asp:DataList id="dlarea" runat="server" />
    <asp:DataList id="dlcompany" runat="server" />
    <asp:Label id="lbcreatetime" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <asp:Label id="lbSelfCode" runat="server" />
    <asp:Label id="lbUnitLevel" runat="server" />
    <asp:Label id="lbTrade" runat="server" />
    <asp:Label id="lbEconomyCategory" runat="server" />
    <a href="QueryUnitEmp.aspx?cate=u2el&amp;type=<%= type %>&amp;guid=<%= m_unit %>"><asp:Label id="lbEmployeeNum" runat="server" /></a>
    <asp:Label id="lbTel" runat="server" />
    <asp:Label id="lbFax" runat="server" />
    <asp:Label id="lbaddress" runat="server" />
    <asp:Label id="lbPostCode" runat="server" />
    <asp:Label id="lbEmail" runat="server" />
    <asp:TextBox id="txtDesc" runat="server" />
    <hr:OrganizationalSingletonInfoControl id="singletonview" runat="server" />
    <hr:OrganizationalMultiViewerControl id="MultiViewerControl" runat="server" />
    <asp:Label id="lbInPositionNum" runat="server" />
    <asp:Label id="lbUnitCode" runat="server" />
    <asp:Label id="lballcompanycnt" runat="server" />
    <a href="QueryUnitEmp.aspx?cate=u2pl&amp;type=<%= type %>&amp;guid=<%= m_unit %>"><asp:Label id="lballpositioncnt" runat="server" /></a>
    <asp:DataList id="dlUnitPrincipal" runat="server" />
  </form>
</body>
</html>
