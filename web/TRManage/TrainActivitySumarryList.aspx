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
        <asp:TemplateColumn><ItemTemplate><a href="#" onclick="hdActivity.value = '<%# Eval("ID") %>|' + this.closest('tr').getAttribute('itemActivityName') + '|<%# Eval("ActivityID") %>'">选择</a>
          <a href="TrainActivitySumarryEdit.aspx?activityid=<%# Eval("ActivityID") %>" target="_blank">修改</a>
          <a href="TrainActivitySumarryEdit.aspx?view=1&amp;id=<%# Eval("ID") %>&amp;activityid=<%# Eval("ActivityID") %>" target="_blank">查看</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdFilter" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" Text="查询" />
    <asp:LinkButton id="lbApprove" runat="server" Text="提交审批" />
    <input type="hidden" id="hdUseWorkFlow" runat="server" />
    <input type="hidden" id="hdActivity" runat="server" />
  </form>
</body>
</html>
