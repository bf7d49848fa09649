<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.TRMPhaseList" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TRMPhaseList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <hrp:HRPrint id="myLedger" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <script>var keys = []; document.onclick = function (e) { var tr = e.target.closest('tr'); if (tr && tr.querySelector('td[style*="display:none"]')) { keys = [].map.call(tr.querySelectorAll('td[style*="display:none"]'), function (td) { return td.textContent; }); } };</script>
    <a href="#" onclick="window.open('TRMPositionSet.aspx?selectedIds=' + keys[0])">设置应聘职位</a>
    <a href="#" onclick="window.open('TRMPositionDrop.aspx?selectedIds=' + keys[1])">删除应聘职位</a>
    <a href="#" onclick="window.open('TRM_PhasePush.aspx?selectedIds=' + keys[0] + ',' + keys[1])">推进阶段</a>
    <a href="#" onclick="window.open('TRM_PhaseSendAppraise.aspx?selectedIds=' + keys[1])">发送评价</a>
    <a href="#" onclick="window.open('TRMPhaseActivityCreate.aspx?PositionPhaseId=' + keys[1])">新增评价跟踪</a>
    <a href="#" onclick="window.open('TRMPhaseActivityList.aspx?applicantId=' + keys[0])">评价跟踪</a>
    <a href="#" onclick="window.open('TRMPhaseActivityView.aspx?ApplicantID=' + keys[0])">查看评价</a>
  </form>
</body>
</html>
