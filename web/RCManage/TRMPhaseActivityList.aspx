<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.TRMPhaseActivityList" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TRMPhaseActivityList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtApplicant" runat="server" />
    <asp:TextBox id="txtActor" runat="server" />
    <asp:TextBox id="txtPositionName" runat="server" />
    <asp:DropDownList id="ddlPhaseType" runat="server" />
    <asp:DropDownList id="ddlStatus" runat="server" />
    <asp:DropDownList id="ddlConclusion" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <asp:CheckBox id="cbxDisplayAll" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <script>var keys = []; document.onclick = function (e) { var tr = e.target.closest('tr'); if (tr && tr.querySelector('td[style*="display:none"]')) { keys = [].map.call(tr.querySelectorAll('td[style*="display:none"]'), function (td) { return td.textContent; }); } };</script>
    <a href="#" onclick="window.open('TRMPhaseActivityModify.aspx?id=' + keys[0])">修改</a>
    <a href="#" onclick="window.open('TRMPhaseActivityDrop.aspx?selectedIds=' + keys[0])">删除</a>
  </form>
</body>
</html>
