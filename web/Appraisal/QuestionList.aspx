<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.QuestionList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="QuestionModify.aspx?QuestionaryID=<%= QuestionaryID.Value %>&amp;logid=<%# Eval("ID") %>" target="_blank">修改</a>
          <a href="QuestionDrop.aspx?DeleteItemsID=<%# Eval("ID") %>" target="_blank">删除</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="Path" runat="server" />
    <input type="hidden" id="QuestionaryID" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="QuestionModify.aspx?QuestionaryID=<%= QuestionaryID.Value %>" target="_blank">新增</a>
    <a href="QuestionModify.aspx?QuestionaryID=<%= QuestionaryID.Value %>&amp;continue=yes" target="_blank">连续新增</a>
  </form>
</body>
</html>
