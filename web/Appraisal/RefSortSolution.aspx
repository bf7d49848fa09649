<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.RefSortSolution" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RefSortSolution</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><a href="RefSortResult.aspx?examType=<%= Request["examType"] %>&amp;periodid=<%= Request["periodId"] %>&amp;sortSolutionId=<%# Eval("FID") %>&amp;viewDimission=false" target="_blank"><%# Eval("FSortName") %></a></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="PeriodName" />
        <asp:BoundColumn DataField="UnitName" />
      </Columns>
    </kd:KDGrid>
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
