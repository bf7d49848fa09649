<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.NormalUserList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>NormalUserList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Account" />
        <asp:BoundColumn DataField="Description" />
        <asp:TemplateColumn><ItemTemplate><asp:Label id="lblIsStop" runat="server" /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="EmpCode" />
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="FullUnitName" />
        <asp:BoundColumn DataField="FullPositionName" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbQuery" runat="server" />
    <input type="hidden" id="hdSelect" runat="server" />
    <input type="hidden" id="hdWhere" runat="server" />
    <input type="hidden" id="hdWhereAdvance" runat="server" />
    <input type="hidden" id="hdSort" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
    <asp:LinkButton id="lbtnAutoGenPWD" runat="server" />
  </form>
</body>
</html>
