<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivitySumarryEdit" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivitySumarryEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:RegularExpressionValidator id="revEndTime" runat="server" ControlToValidate="txtEndTime" />
    <asp:RegularExpressionValidator id="revBeginTime" runat="server" ControlToValidate="txtBeginTime" />
    <asp:TextBox id="txtBeginTime" runat="server" />
    <asp:TextBox id="txtEndTime" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:TextBox id="txtActivityName" runat="server" />
    <asp:TextBox id="txtStatus" runat="server" />
    <asp:TextBox id="txtPlanBeginDate" runat="server" />
    <asp:TextBox id="txtPlanEndDate" runat="server" />
    <asp:TextBox id="txtPlanCost" runat="server" />
    <asp:TextBox id="txtRealCost" runat="server" />
    <asp:TextBox id="txtSumarry" runat="server" />
    <script><asp:Literal id="ltScript" runat="server" /></script>
    <input type="hidden" id="hdRealBeginDate" runat="server" />
    <input type="hidden" id="hdRealEndDate" runat="server" />
    <input type="hidden" id="hdSumarryDate" runat="server" />
    <input type="hidden" id="hdSumarryId" runat="server" />
    <input type="hidden" id="hdUseWorkFlow" runat="server" />
    <input type="hidden" id="hdStatus" runat="server" />
    <input type="hidden" id="hdRefresh" runat="server" />
    <asp:RegularExpressionValidator id="revCost" runat="server" ControlToValidate="txtPlanCost" />
    <asp:LinkButton id="lbSave" runat="server" Text="保存" />
    <asp:LinkButton id="lbApprove" runat="server" Text="审批" />
    <a href="TrainActivityClassSummaryList.aspx?ActivityID=<%= ActivityId %>&amp;approvestatus=<%= hdStatus.Value %>" target="_blank">课程总结</a>
  </form>
</body>
</html>
