<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ProcessControl_QIndividual_Frame" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ProcessControl_QIndividual_Frame</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDTabStrip id="KDTabStrip1" runat="server">
      <ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab />
    </erp:KDTabStrip>
    <input type="hidden" id="hdStutas" runat="server" />
    <input type="hidden" id="itemid" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <a href="ProcessControl_QIndividual.aspx?ItemID=<%= itemid.Value %>&amp;ExamType=<%= ViewState["ExamType"] %>&amp;status=<%= hdStutas.Value %>" target="frmTab">提交情况</a>
    <a href="ProcessControl_QIndividual_IndirectTop.aspx?ItemID=<%= itemid.Value %>&amp;ExamType=<%= ViewState["ExamType"] %>&amp;status=<%= hdStutas.Value %>" target="frmTab">间接上级</a>
    <a href="ProcessControl_QIndividual_Top.aspx?ItemID=<%= itemid.Value %>&amp;ExamType=<%= ViewState["ExamType"] %>&amp;status=<%= hdStutas.Value %>" target="frmTab">直接上级</a>
    <a href="ProcessControl_QIndividual_DepTop.aspx?ItemID=<%= itemid.Value %>&amp;ExamType=<%= ViewState["ExamType"] %>&amp;status=<%= hdStutas.Value %>" target="frmTab">部门负责人</a>
    <a href="ProcessControl_QIndividual_Same.aspx?ItemID=<%= itemid.Value %>&amp;ExamType=<%= ViewState["ExamType"] %>&amp;status=<%= hdStutas.Value %>" target="frmTab">同级评价</a>
    <a href="ProcessControl_QIndividual_Sub.aspx?ItemID=<%= itemid.Value %>&amp;ExamType=<%= ViewState["ExamType"] %>&amp;status=<%= hdStutas.Value %>" target="frmTab">直接下级</a>
    <a href="ProcessControl_QIndividual_AllSub.aspx?ItemID=<%= itemid.Value %>&amp;ExamType=<%= ViewState["ExamType"] %>&amp;status=<%= hdStutas.Value %>" target="frmTab">所有下级</a>
    <a href="ProcessControl_QIndividual_Assigner.aspx?ItemID=<%= itemid.Value %>&amp;ExamType=<%= ViewState["ExamType"] %>&amp;status=<%= hdStutas.Value %>" target="frmTab">指定人</a>
    <a href="ProcessControl_QIndividual_Detail.aspx?ItemID=<%= itemid.Value %>&amp;ExamType=<%= ViewState["ExamType"] %>&amp;status=<%= hdStutas.Value %>&amp;SurveyType=8&amp;Sequence=0" target="frmTab">本人</a>
    <iframe name="frmTab"></iframe>
  </form>
</body>
</html>
