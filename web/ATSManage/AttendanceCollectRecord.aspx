<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.ATSManage.AttendanceCollectRecord" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendanceCollectRecord</title>
</head>
<body>
  <form id="Form1" runat="server">
    <hrp:HRPrint id="myLedger" runat="server" />
    <uc1:framebase id="MyBannerInfo" runat="server" />
    <input type="hidden" id="emp_id" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <input type="hidden" id="hdType" runat="server" />
    <input type="hidden" id="hdFilter" runat="server" />
    <asp:LinkButton id="lbFilter" runat="server" />
    <a href="javascript:void window.open('../Public/ReportFilter.aspx?Type=ATSCollectQuery')">查询</a>
    <script type="text/javascript">
      // 查询设置界面（报表过滤页）的确定交回"显示字段$条件$排序$高级条件"，放入 hdFilter，由 lbFilter 回发
      function f_filter(v) { document.getElementById('hdFilter').value = v; __doPostBack('lbFilter', ''); }
    </script>
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <script>function MsgWindow(url) { open(url); }</script>
  </form>
</body>
</html>
