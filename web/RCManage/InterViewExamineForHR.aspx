<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.InterViewExamineForHR" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>InterViewExamineForHR</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="kdGrid" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Sequence" />
        <asp:BoundColumn DataField="Interviewer" />
        <asp:BoundColumn DataField="Score" />
        <asp:BoundColumn DataField="InterviewScore" />
        <asp:TemplateColumn><ItemTemplate><%# ConvertScore(Convert.ToInt32(Eval("Grade"))) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Remark" />
        <asp:TemplateColumn><ItemTemplate><%# GetInterviewDate(Eval("InterviewDate")) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
