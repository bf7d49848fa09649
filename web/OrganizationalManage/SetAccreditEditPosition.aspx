<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.SetAccreditEditPosition" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SetAccreditEditPosition</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="Emp" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="Name" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdPositionId" runat="server" />
    <input type="hidden" id="hdSelectedPositionIDs" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <asp:LinkButton id="lbCreate" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
