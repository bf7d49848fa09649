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
      <asp:LinkButton id="lbAction" runat="server" />
      <asp:LinkButton id="lbArrangmentSave" runat="server" />
    </asp:Panel>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
