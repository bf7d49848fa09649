<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.LogList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>LogList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="TimeGenerated" />
        <asp:BoundColumn DataField="Source" />
        <asp:BoundColumn DataField="UserAccount" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbClear" runat="server" />
    <input type="hidden" id="logid" runat="server" />
  </form>
</body>
</html>
