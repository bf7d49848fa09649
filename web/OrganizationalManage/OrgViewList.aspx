<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.OrgViewList" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>OrgViewList</title>
  <script type="text/javascript">
    // A ledger row's first field is the scheme's FID; a button takes the row last clicked as its last parameter.
    var itemid = "";
    document.onclick = function (e) { var row = e.target.closest("tr"); if (row && row.cells.length > 1) itemid = row.cells[1].innerText; };
    function go(a) { a.href = a.href.replace(/=[^=]*$/, "=" + itemid); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <hrp:HRPrint id="myLedger" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="SVGFrame.aspx?type=<%= Type %>&amp;action=edit&amp;id=" onclick="go(this)">打开</a>
    <a href="ModifyOrgViewProp.aspx?type=<%= Type %>&amp;id=" target="_blank" onclick="go(this)">修改</a>
    <a href="DropOrgView.aspx?id=" target="_blank" onclick="go(this)">删除</a>
    <a href="OrgViewEmployeeList.aspx?orgViewId=" target="_blank" onclick="go(this)">员工列表</a>
  </form>
</body>
</html>
