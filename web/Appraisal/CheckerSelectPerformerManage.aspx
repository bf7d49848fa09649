<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.CheckerSelectPerformerManage" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CheckerSelectPerformerManage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <script type="text/javascript"><asp:Literal id="ltscriptReturnValue" runat="server" /></script>
    <asp:TextBox id="txtCustomerSearch" runat="server" />
    <input type="hidden" id="hdUpHeight" runat="server" />
    <kd:KDGrid id="dgPerformerList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgSelectedPerformerList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="QuestionarySurvey.aspx?ItemID=<%# Eval("EMPCHECKMAINID") %>&amp;msgid=<%= Request["msgid"] %>" target="_blank">评价</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <uc1:framebase id="MyBanner1" runat="server" />
    <script type="text/javascript">
      // 代码的“评价”链接（ShowUrl）：打开该评价的问卷页
      function f_ShowDialog(url, status, empCheckMainId) { window.open(url); }
    </script>
    <erp:KDErpButton id="btnAddSurveyType" runat="server" />
    <erp:KDErpButton id="btnDeleteSurveyType" runat="server" />
    <asp:DropDownList id="ddlSurvey" runat="server" />
  </form>
</body>
</html>
