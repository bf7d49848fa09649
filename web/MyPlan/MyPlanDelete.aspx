<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.MyPlanDelete" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MyPlanDelete</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ExecutorName" />
        <asp:BoundColumn DataField="StartTime" />
        <asp:BoundColumn DataField="StopTime" />
        <asp:TemplateColumn><ItemTemplate><%# GetMark(Eval("Mark")) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="MarkType" />
        <asp:BoundColumn DataField="Frequency" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbAllDelete" runat="server" />
  </form>
</body>
</html>
