<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.InterView_Result" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>InterView_Result</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:DropDownList id="drdApplicantType" AutoPostBack="true" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" Text="查询" />
    <asp:LinkButton id="lbBackUp" runat="server" Text="设为后备" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <input type="hidden" id="hdSelectIds" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <input type="hidden" id="hdUseWorkFlow" runat="server" />
    <script>var keys = []; document.onclick = function (e) { var tr = e.target.closest('tr'); if (tr && tr.querySelector('td[style*="display:none"]')) { keys = [].map.call(tr.querySelectorAll('td[style*="display:none"]'), function (td) { return td.textContent; }); hdSelectIds.value = keys[1]; } };</script>
    <a href="#" onclick="window.open('HireOpinionEdit.aspx?applicantid=' + keys[0] + '&amp;interviewid=' + keys[1] + '&amp;positionid=' + keys[2] + '&amp;applicanttype=' + keys[3])">录用意见</a>
    <a href="#" onclick="window.open('InterViewExamineForHR.aspx?id=' + keys[1])">面试记录</a>
    <a href="#" onclick="window.open('HireNotice.aspx?ItemsID=' + keys[1])">录用通知</a>
    <a href="#" onclick="window.open('HireNoticeToOthers.aspx?ItemsID=' + keys[0])">通知相关人员</a>
    <a href="#" onclick="window.open('AppExportWithUser.aspx?appid=' + keys[1])">入职并建用户</a>
  </form>
</body>
</html>
