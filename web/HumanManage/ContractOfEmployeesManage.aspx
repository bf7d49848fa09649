<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ContractOfEmployeesManage" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractOfEmployeesManage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:LinkButton id="lbnRefresh" runat="server" Text="刷新" />
    <a href="../Public/ReportFilter.aspx?usedfor=HumanManage&Type=HTGL&path=../HumanManage/ContractOfEmployeesManage.aspx&URL=../Report/WebReport_Main.aspx?ReportType=2">过滤</a>
    <a href="javascript:window.open('ContractOfEmployeesEdit.aspx?EditType=add&SchemaName=HTGL')">批量新增</a>
    <a href="javascript:window.open('ContractOfEmployeesEdit.aspx?EditType=modify&SchemaName=HTGL')">批量修改</a>

    <hrp:HRPrint id="myLedger" runat="server" />
    <input type="hidden" id="PageRtnValue" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
