<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraiseSummarize" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraiseSummarize</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <erp:KDTabStrip id="KDTabStrip1" runat="server" />
    <asp:Label id="labPerformer" runat="server" />
    <asp:Label id="labOrgUnit" runat="server" />
    <asp:Label id="labPosition" runat="server" />
    <asp:Label id="labEnterDate" runat="server" />
    <asp:Label id="labDirectSuperior" runat="server" />
    <asp:Label id="labGatherPeriod" runat="server" />
    <asp:Label id="labSolution" runat="server" />
    <asp:DropDownList id="ddlAppraisalPeriod" runat="server" />
    <a href="APBaseFunction.aspx?performerId=<%= PerformerID %>&amp;gatherperiodid=<%= GatherPeriodId %>" target="frmTab">基本职责</a>
    <a href="APObjectiveSummarize.aspx?performerId=<%= PerformerID %>&amp;periodId=<%= PeriodId %>" target="frmTab">目标总结</a>
    <a href="APGeneralizeSummarize.aspx?performerId=<%= PerformerID %>&amp;gatherperiodid=<%= GatherPeriodId %>" target="frmTab">总体总结</a>
    <a href="APPeriodSummarize.aspx?performerId=<%= PerformerID %>&amp;periodId=<%= PeriodId %>" target="frmTab">阶段总结</a>
    <a href="APPeriodViewConfirm.aspx?performerId=<%= PerformerID %>&amp;periodId=<%= PeriodId %>" target="frmTab">面谈确认</a>
    <a href="APTalkRecord.aspx?performerId=<%= PerformerID %>&amp;gatherperiodid=<%= GatherPeriodId %>" target="frmTab">面谈记录</a>
    <iframe name="frmTab"></iframe>
    <script type="text/javascript">
      // 各总结页保存后调 parent.f_setBottomDisable(1, false) 让底部按钮重新可用；本页的保存在各总结页自身，没有底部按钮可设
      function f_setBottomDisable(index, disabled) { }
    </script>
  </form>
</body>
</html>
