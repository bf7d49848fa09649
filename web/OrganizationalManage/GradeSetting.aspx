<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.GradeSetting" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>GradeSetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Index" />
        <asp:BoundColumn DataField="Name" />
      </Columns>
    </kd:KDGrid>
    <asp:Literal id="ltwinload" runat="server" />
    <asp:Literal id="lbPsMsg" runat="server" />
    <asp:HyperLink id="hplNum" runat="server" />
    <asp:HyperLink id="hplSubject" runat="server" />
    <asp:LinkButton id="lbSort" runat="server" />
    <asp:LinkButton id="lbOpenControl" runat="server" />
    <asp:LinkButton id="lbLockControl" runat="server" />
  </form>
</body>
</html>
