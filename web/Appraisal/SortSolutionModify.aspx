<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SortSolutionModify" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SortSolutionModify</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:LinkButton id="lbAddSolution" runat="server" />
    <asp:LinkButton id="lbDelSolution" runat="server" />
    <asp:LinkButton id="lbAddSortObject" runat="server" />
    <asp:LinkButton id="lbDelSortObject" runat="server" />
    <asp:LinkButton id="lbDoAuditing" runat="server" />
    <asp:LinkButton id="lbDoUnAuditing" runat="server" />
    <asp:DropDownList id="drSortType" runat="server">
      <asp:ListItem Value="0" />
      <asp:ListItem Value="1" />
      <asp:ListItem Value="2" />
    </asp:DropDownList>
    <asp:DropDownList id="drOrderBy" runat="server">
      <asp:ListItem Value="ASC" />
      <asp:ListItem Value="DESC" />
    </asp:DropDownList>
    <asp:TextBox id="txtUnitName" runat="server" />
    <asp:TextBox id="txtPeriodName" runat="server" />
    <asp:TextBox id="txtSortName" runat="server" />
    <asp:TextBox id="txtExamTypeName" runat="server" />
    <input type="hidden" id="hdPeriodsId" runat="server" />
    <input type="hidden" id="hdUnitId" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
    <input type="hidden" id="hdSelectedPeriodIds" runat="server" />
    <input type="hidden" id="hdSelectedObjectIds" runat="server" />
    <input type="hidden" id="hdSelectedObjectNames" runat="server" />
    <input type="hidden" id="hdOrderBy" runat="server" />
    <input type="hidden" id="tabIndex" runat="server" />
    <input type="hidden" id="hdSetCellIndexId" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <kd:KDSpread id="KDSpread1" runat="server" />
    <a href="SortAttendSolutionList.aspx?periodid=<%= hdPeriodsId.Value %>&amp;ExamType=<%= Request["ExamType"] %>" target="_blank">增加参加排序方案</a>
    <a href="SortPerformerList.aspx?sortid=<%= Request["id"] %>&amp;ExamType=<%= Request["ExamType"] %>" target="_blank">增加排序对象</a>
    <a href="SortSettingEdit.aspx?sortid=<%= Request["id"] %>" target="_blank">排序参数设置</a>
  </form>
</body>
</html>
