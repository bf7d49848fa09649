<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmpPositionHistoryInfo" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpPositionHistoryInfo</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:TemplateColumn><ItemTemplate><%# transDate((Eval("BeginDate") as DateTime?) ?? DateTime.MinValue) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# transDate((Eval("EndDate") as DateTime?) ?? DateTime.MinValue) %></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><%# ConvertTransferInfo(Eval("ChangeType")) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgJobLevelItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="JobName" />
        <asp:BoundColumn DataField="JobLevelName" />
        <asp:BoundColumn DataField="StartDate" />
        <asp:BoundColumn DataField="StopDate" />
        <asp:BoundColumn DataField="JobCategory" />
        <asp:BoundColumn DataField="JobSystem" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
