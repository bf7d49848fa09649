<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.CollectSolutionList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CollectSolutionList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="chkSolution" value="<%# Eval("Id") %>" /> <a href="CollectSolutionModify.aspx?id=<%# Eval("Id") %>&amp;ExamType=<%= Request["ExamType"] %>" target="_blank"><%# Eval("Name") %></a>
          <a href="CollectCalculate.aspx?id=<%# Eval("Id") %>&amp;isemp=<%= IsEmpExamType %>" target="_blank">汇总计算</a>
          <a href="CollectResultConvertPage.aspx?id=<%# Eval("Id") %>" target="_blank">等级转换</a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdSelectedIds" runat="server" />
    <erp:KDErpButton id="btn_ok" runat="server" />
    <erp:KDErpButton id="btn_cancel" runat="server" />
    <asp:LinkButton id="lbDrop" runat="server" Text="删除" OnClientClick="document.getElementById('hdSelectedIds').value = [].map.call(document.querySelectorAll('input[name=chkSolution]:checked'), function (c) { return c.value; }).join(',');" />
    <asp:Literal id="ltscript" runat="server" />
    <a href="CollectSolutionCreate.aspx?ExamType=<%= Request["ExamType"] %>" target="_blank">新增</a>
  </form>
</body>
</html>
