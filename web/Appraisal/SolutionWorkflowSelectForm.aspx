<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.SolutionWorkflowSelectForm" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SolutionWorkflowSelectForm</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <kd:KDGrid id="dgWorkflow" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="ObjectiveAppraisalCustomFormPreview.aspx?ProcessID=<%# Eval("Id") %>&amp;PeriodId=<%= Request["PeriodId"] %>&amp;schemeID=<%= Request["schemeID"] %>&amp;ReadOnly=true" target="_blank"><%# Eval("Name") %></a></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
