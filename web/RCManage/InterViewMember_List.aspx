<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.InterViewMember_List" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>InterViewMember_List</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Label id="lblControl" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" Text="查询" />
    <asp:LinkButton id="lbBackUp" runat="server" Text="设为后备" />
    <asp:LinkButton id="lbPass" runat="server" Text="面试通过" />
    <asp:LinkButton id="lbSelectPerson" runat="server" Text="选为面试人员" />
    <asp:LinkButton id="lbconvert2begin" runat="server" Text="开始面试" />
    <input type="hidden" id="hdSelectIds" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <input type="hidden" id="hdUseWorkFlow" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <asp:DropDownList id="drdApplicantType" AutoPostBack="true" runat="server" />
    <input type="hidden" id="htype" runat="server" />
    <script>var keys = [], chosen; document.onclick = function (e) { var tr = e.target.closest('tr'); if (tr && tr.querySelector('td[style*="display:none"]')) { chosen = tr; keys = [].map.call(tr.querySelectorAll('td[style*="display:none"]'), function (td) { return td.textContent; }); hdSelectIds.value = keys[1]; } };</script>
    <a href="#" onclick="window.open('InterviewSetPage.aspx?interviewStatus=' + drdApplicantType.value + '&amp;ItemsID=' + keys[1])">安排面试</a>
    <a href="#" onclick="window.open('InterViewConfirm.aspx?ItemsID=' + keys[1])">面试确认</a>
    <script>function shown(header) { var i = [].map.call(chosen.closest('table').rows[0].cells, function (c) { return c.textContent.trim(); }).indexOf(header); return i < 0 ? '' : chosen.cells[i].textContent.trim(); }</script>
    <a href="#" onclick="window.open('InterviewPenScoreInput.aspx?ids=' + keys[1] + '&amp;names=' + encodeURIComponent(keys[4]) + '&amp;positions=' + encodeURIComponent(shown('应聘职位名称')) + '&amp;scores=' + encodeURIComponent(shown('笔试成绩')))">录入笔试成绩</a>
    <a href="#" onclick="window.open('InterViewShowOrEdit.aspx?id=' + keys[1])">面试流程</a>
    <a href="#" onclick="window.open('InterviewResultInput.aspx?interviewid=' + keys[1] + '&amp;isuseworkflow=' + hdUseWorkFlow.value)">录入面试结果</a>
    <a href="#" onclick="window.open('frmShowInterviewResult.aspx?interviewid=' + keys[1] + '&amp;isuseworkflow=' + hdUseWorkFlow.value)">查看面试结果</a>
    <a href="ApplicantResultExport.aspx" target="_blank">导出面试结果模板</a>
    <a href="ApplicantResultImport.aspx" target="_blank">导入面试结果</a>
  </form>
</body>
</html>
