<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.PersonalAttendanceRecord" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PersonalAttendanceRecord</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="condition" runat="server" />
    <input type="hidden" id="emp_id" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <a href="PersonalRecordQuery.aspx?EM_ID=<%: Request["EM_ID"] %>" target="_blank">查询</a>
    <script type="text/javascript">
      // 查询页交回的条件放入 condition，再刷新列表
      function f_filter(v) { document.getElementById("condition").value = v; __doPostBack("lbRefresh", ""); }
    </script>
  </form>
</body>
</html>
