<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionDescAccreditEdit" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionDescAccreditEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdEditorId" runat="server" />
    <input type="hidden" id="hdSelectedEditorIDs" runat="server" />
    <asp:LinkButton id="lbCreate" runat="server" />
    <asp:LinkButton id="lbBack" runat="server" />
    <input type="hidden" id="hdEditor" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
  </form>
</body>
</html>
