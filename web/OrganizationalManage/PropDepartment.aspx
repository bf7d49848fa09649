<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PropDepartment" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PropDepartment</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="lbname" runat="server" />
    <asp:Label id="lbprincipal" runat="server" />
    <asp:Label id="lbNextDeptCnt" runat="server" />
    <asp:Label id="lbOfficeCnt" runat="server" />
    <asp:Label id="lballdepartment" runat="server" />
    <a href="OrgUnitDetail.aspx?unitID=<%= DepartmentID %>"><asp:Label id="lbPosition" runat="server" /></a>
    <asp:Label id="lbHighUp" runat="server" />
    <asp:Label id="lbemployee" runat="server" />
    <asp:DataList id="dloffice" runat="server" />
    <asp:DataList id="dldept" runat="server" />
    <asp:Label id="lbcreatetime" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtResp" runat="server" />
    <asp:TextBox id="txtDesc" runat="server" />
    <asp:Label id="lbSelfCode" runat="server" />
    <asp:Label id="lbUnitCode" runat="server" />
    <asp:Label id="lbUnitLevel" runat="server" />
    <asp:Label id="lbTel" runat="server" />
    <asp:Label id="lbFax" runat="server" />
    <asp:Label id="lbEmail" runat="server" />
    <hr:OrganizationalSingletonInfoControl id="singletonview" runat="server" />
    <hr:OrganizationalMultiViewerControl id="MultiViewerControl" runat="server" />
    <input type="hidden" id="hdKDFTitle" runat="server" />
    <input type="hidden" id="hdSalarySyn" runat="server" />
    <asp:DataList id="dlUnitPrincipal" runat="server" />
  </form>
</body>
</html>
