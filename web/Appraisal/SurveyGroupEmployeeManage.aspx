<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SurveyGroupEmployeeManage" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SurveyGroupEmployeeManage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgItemList1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdSelectItemIds" runat="server" />
    <input type="hidden" id="hdEmployeeIds" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:LinkButton id="lbAddEmployee" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <a href="SurveyPerformerTempSetting.aspx?ExamType=<%= ViewState["ExamType"] %>" target="_blank">设置评价对象</a>
    <a href="SurveyPerformerDelConfirm.aspx?PerformerName=" target="_blank">删除评价对象</a>
  </form>
</body>
</html>
