<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivitySumarryList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivitySumarryList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="kdGrid" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ActivityCode" />
        <asp:BoundColumn DataField="ActivityName" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="RealStartDate" />
        <asp:BoundColumn DataField="RealEndDate" />
        <asp:BoundColumn DataField="Budget" />
        <asp:BoundColumn DataField="RealCost" />
        <asp:BoundColumn DataField="Status" />
        <asp:TemplateColumn><ItemTemplate><a href="TrainActivitySumarryEdit.aspx?view=1&amp;id=<%# Eval("ID") %>&amp;activityid=<%# Eval("ActivityID") %>">查看</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdFilter" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <asp:LinkButton id="lbApprove" runat="server" />
    <input type="hidden" id="hdUseWorkFlow" runat="server" />
    <input type="hidden" id="hdActivity" runat="server" />
  </form>
</body>
</html>
