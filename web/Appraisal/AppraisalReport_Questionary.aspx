<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalReport_Questionary" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalReport_Questionary</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <kd:KDGrid id="dgPerformerItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <erp:KDTabStrip id="KDTabStrip1" runat="server">
      <ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab />
    </erp:KDTabStrip>
    <a href="AppraisalResult_QIndividual_IndirectTop.aspx?ItemID=<%= SelectedItemId %>&amp;ExamType=<%= examType %>" target="frmTab">间接上级</a>
    <a href="AppraisalResult_QIndividual_Top.aspx?ItemID=<%= SelectedItemId %>&amp;ExamType=<%= examType %>" target="frmTab">直接上级</a>
    <a href="AppraisalResult_QIndividual_DepTop.aspx?ItemID=<%= SelectedItemId %>&amp;ExamType=<%= examType %>" target="frmTab">部门负责人</a>
    <a href="AppraisalResult_QIndividual_Same.aspx?ItemID=<%= SelectedItemId %>&amp;ExamType=<%= examType %>" target="frmTab">同级评价</a>
    <a href="AppraisalResult_QIndividual_Sub.aspx?ItemID=<%= SelectedItemId %>&amp;ExamType=<%= examType %>" target="frmTab">直接下级</a>
    <a href="AppraisalResult_QIndividual_AllSub.aspx?ItemID=<%= SelectedItemId %>&amp;ExamType=<%= examType %>" target="frmTab">所有下级</a>
    <a href="AppraisalResult_QIndividual_Assigner.aspx?ItemID=<%= SelectedItemId %>&amp;ExamType=<%= examType %>" target="frmTab">指定人</a>
    <iframe name="frmTab"></iframe>
  </form>
</body>
</html>
