<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeCompetencyList" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeCompetencyList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <erp:KDXGrid id="KDXGrid1" runat="server">
      <erp:Header>
        <erp:HeaderColumn Type="dropdownlist" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="label" />
        <erp:HeaderColumn Type="text" />
        <erp:HeaderColumn Type="dropdownlist" />
      </erp:Header>
    </erp:KDXGrid>
    <a href="javascript:window.open('EmployeeCompetencySuit.aspx?EmployeeID=<%= Request["EmployeeID"] %>')">人职素质符合度</a>
    <asp:LinkButton id="DoSearch" runat="server" />

    <input type="hidden" id="hdSearchCondition" runat="server" />
    <input type="hidden" id="hdCmpIDSaved" runat="server" />
    <asp:DropDownList id="positions" runat="server" />
  </form>
</body>
</html>
