<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.Applicant_List" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>Applicant_List</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:DropDownList id="drdApplicantType" AutoPostBack="true" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" Text="查询" />
    <asp:LinkButton id="lbConfirm" runat="server" Text="提交部门筛选" />
    <asp:LinkButton id="lbMothball" runat="server" Text="设为后备人才" OnClientClick="document.getElementById('hdStatus').value = '8';" />
    <asp:LinkButton id="lbconvert2interview" runat="server" Text="转为面试" />
    <asp:LinkButton id="lbconvert2hive" runat="server" Text="转为录用" />
    <asp:LinkButton id="lbaddposition" runat="server" Text="增加应聘职位" OnClientClick="window.open('../OrganizationalManage/PositionTree.aspx'); return false;" />
    <asp:LinkButton id="lb2high" runat="server" Text="转为高级人才" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <input type="hidden" id="hdSelectIds" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <input type="hidden" id="hdStatus" runat="server" />
    <input type="hidden" id="positionids" runat="server" />
    <input type="hidden" id="applicantids" runat="server" />
    <input type="hidden" id="activityids" runat="server" />
    <input type="hidden" id="applydates" runat="server" />
    <input type="hidden" id="otherpositions" runat="server" />
    <input type="hidden" id="delflag" runat="server" />
    <script>var keys = []; document.onclick = function (e) { var tr = e.target.closest('tr'); if (tr && tr.querySelector('td[style*="display:none"]')) { keys = [].map.call(tr.querySelectorAll('td[style*="display:none"]'), function (td) { return td.textContent; }); hdSelectIds.value = keys[1]; applicantids.value = keys[0]; } };
      // 增加应聘职位: the position tree's 确定 hands "Position,name,id", added to the clicked applicant, with no activity, applied today
      function f_setPosition(id, name) {
        var d = new Date();
        positionids.value = id; activityids.value = "no"; delflag.value = "1";
        applydates.value = d.getFullYear() + "-" + (d.getMonth() + 1) + "-" + d.getDate();
        setTimeout(function () { __doPostBack("lbaddposition", ""); }, 0);
      }</script>
    <a href="#" onclick="window.open('ApplicantInfo.aspx?ApplicantID=' + keys[0])">简历</a>
    <a href="#" onclick="window.open('Applicant2High.aspx?itemsid=' + keys[0])">转为高级人才</a>
    <a href="#" onclick="window.open('DeleteApplicant.aspx?itemsid=' + keys[0])">删除</a>
  </form>
</body>
</html>
