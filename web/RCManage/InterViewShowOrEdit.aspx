<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.InterViewShowOrEdit" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>InterViewShowOrEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="kdGrid" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="Sequence" />
        <asp:BoundColumn DataField="Interviewer" />
        <asp:TemplateColumn><ItemTemplate><%# GetInterviewDate(DataBinder.Eval(Container.DataItem, "InterviewDate")) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Status" />
        <asp:TemplateColumn><ItemTemplate><%# ConvertScore((int)DataBinder.Eval(Container.DataItem, "Grade")) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdInterviewProcessID" runat="server" />
    <input type="hidden" id="hdkdGridRowCount" runat="server" />
    <input type="hidden" id="hdSequence" runat="server" />
    <asp:Panel id="SpanMainButton" runat="server">
      <asp:LinkButton id="lbAction" runat="server" Text="删除" />
      <asp:LinkButton id="lbArrangmentSave" runat="server" Text="面试安排" />
    </asp:Panel>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <script>var itemid = '', row; document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) { itemid = id; row = e.target.parentNode.parentNode; hdInterviewProcessID.value = id; hdSequence.value = row.getAttribute('Sequence'); } };</script>
    <a href="#" onclick="window.open('MaintainInterviewProcessRecord.aspx?ActionType=Add&amp;ViewProcessID=' + itemid + '&amp;sequence=' + row.getAttribute('Sequence'))">插入面试轮次</a>
    <a href="#" onclick="window.open('MaintainInterviewProcessRecord.aspx?ActionType=Edit&amp;ViewProcessID=' + itemid + '&amp;sequence=' + row.getAttribute('Sequence'))">修改</a>
    <a href="#" onclick="window.open('MaintainInterviewProcessRecord.aspx?ActionType=view&amp;ViewProcessID=' + itemid + '&amp;sequence=' + row.getAttribute('Sequence'))">查看</a>
  </form>
</body>
</html>
