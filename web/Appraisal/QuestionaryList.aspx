<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.QuestionaryList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionaryList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="QuestionaryModify.aspx?logid=<%# Eval("ID") %>" target="_blank"><%# Eval("Name") %></a>
          <a href="QuestionList.aspx?QuestionaryID=<%# Eval("ID") %>&amp;URL=QuestionaryList.aspx" target="_blank">题目</a>
          <a href="QuestionaryView.aspx?QuestionaryId=<%# Eval("ID") %>" target="_blank">预览</a>
          <a href="QuestionaryCopy.aspx?logid=<%# Eval("ID") %>" target="_blank">复制</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="CompanyCodes" runat="server" />
    <a href="QuestionaryModify.aspx" target="_blank">新增</a>
  </form>
</body>
</html>
