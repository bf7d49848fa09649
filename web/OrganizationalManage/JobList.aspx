<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.JobList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>JobList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="Description" />
        <asp:BoundColumn DataField="Index" />
      </Columns>
    </kd:KDGrid>
    <asp:DropDownList id="ddl_jobs" runat="server" />
    <asp:Literal id="ltwinload" runat="server" />
    <input type="hidden" id="lbHasJobType" runat="server" />
    <input type="hidden" id="hdSelectedPositionID" runat="server" />
    <input type="hidden" id="hdJobID" runat="server" />
    <asp:LinkButton id="lbJobToPosition" runat="server" />
    <input type="hidden" id="sortType" runat="server" />
  </form>
</body>
</html>
