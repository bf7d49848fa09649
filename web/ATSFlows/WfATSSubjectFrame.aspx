<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.ATSFlows.WfATSSubjectFrame" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfATSSubjectFrame</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <iframe src="<%= _billListUrl %>"></iframe>
    <a href="<%= ServiceType == "3" || ServiceType == "4" ? "WfATSHoliday.aspx" : "WfATSHolidayExt.aspx" %>?serviceType=<%= ServiceType %>&amp;rankcode=<%= PermissionString %>&amp;ProcessID=<%= ProcessID %>&amp;PositionID=<%= PositionID %>&amp;Source=New" target="_blank">新增</a>
    <a href="../ATSManage/WfATSDisuse.aspx?serviceType=<%= ServiceType %>&amp;rankcode=<%= PermissionString %>" target="_blank">作废记录</a>
    <a href="../ATSManage/ATSFlowHelp.aspx?ServiceType=<%= ServiceType %>" target="_blank">使用说明</a>
  </form>
</body>
</html>
