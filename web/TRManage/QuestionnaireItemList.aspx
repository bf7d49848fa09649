<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.QuestionnaireItemList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionnaireItemList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="QuestionnaireItemEdit.aspx?qid=<%= qid.Value %>">新建</a>
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="Number" />
        <asp:BoundColumn DataField="QuestionPointName" />
        <asp:BoundColumn DataField="Score" />
        <asp:TemplateColumn><ItemTemplate><a href="QuestionnaireItemEdit.aspx?qid=<%# Eval("QnID") %>&amp;qiid=<%# Eval("ID") %>">修改</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="qid" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <asp:LinkButton id="LinkDelete" runat="server" />
    <input type="hidden" id="usedstatus" runat="server" />
    <input type="hidden" id="condi" runat="server" />
  </form>
</body>
</html>
