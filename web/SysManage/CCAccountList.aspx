<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.CCAccountList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CCAccountList</title>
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
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <input type="hidden" id="hdAccountID" runat="server" />
  </form>
</body>
</html>
