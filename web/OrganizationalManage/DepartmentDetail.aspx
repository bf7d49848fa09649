<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.DepartmentDetail" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>DepartmentDetail</title>
  <script type="text/javascript">
    function employeedetail(id) { location.href = '../HumanManage/InfoMain.aspx?emid=' + id; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lbname" runat="server" />
    <asp:Label id="lbcreatetime" runat="server" />
    <asp:Label id="lbSelfCode" runat="server" />
    <asp:Label id="lbUnitCode" runat="server" />
    <asp:Label id="lbUnitLevel" runat="server" />
    <asp:TextBox id="txtHighUp" runat="server" />
    <asp:TextBox id="txtResp" runat="server" />
    <asp:TextBox id="txtDesc" runat="server" />
    <asp:Label id="lbTel" runat="server" />
    <asp:Label id="lbFax" runat="server" />
    <asp:Label id="lbEmail" runat="server" />
    <a href="QueryUnitEmp.aspx?cate=u2pl&amp;type=<%= type %>&amp;guid=<%= m_unit %>"><asp:Label id="lbPosition" runat="server" /></a>
    <a href="QueryUnitEmp.aspx?cate=u2el&amp;type=<%= type %>&amp;guid=<%= m_unit %>"><asp:Label id="lbemployee" runat="server" /></a>
    <asp:Label id="lbNextDeptCnt" runat="server" />
    <asp:DataList id="dldept" runat="server"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "Name") %></ItemTemplate></asp:DataList>
    <asp:Label id="lbOfficeCnt" runat="server" />
    <asp:DataList id="dloffice" runat="server" />
    <asp:DataList id="dlUnitPrincipal" runat="server"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "positionname") %>: <%# GetEmpByPositionId(DataBinder.Eval(Container.DataItem, "positionid")) %></ItemTemplate></asp:DataList>
    <hr:OrganizationalSingletonInfoControl id="singletonview" runat="server" />
    <hr:OrganizationalMultiViewerControl id="MultiViewerControl" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
