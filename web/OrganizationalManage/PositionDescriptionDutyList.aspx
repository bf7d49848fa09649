<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionDescriptionDutyList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionDescriptionDutyList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemListDuty" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="SerialNo" />
        <asp:TemplateColumn><ItemTemplate><%# FormatDescDisplay(Eval("Description")) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# FormatWeightDisplay(Eval("Weight")) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# IsReference(Eval("ID")) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:HyperLink id="hplSubject" runat="server" />
    <asp:HyperLink id="hplReceiveTime" runat="server" />
    <asp:HyperLink id="Hyperlink1" runat="server" />
    <asp:HyperLink id="Hyperlink2" runat="server" />
    <input type="hidden" id="AbleEdit" runat="server" />
  </form>
</body>
</html>
