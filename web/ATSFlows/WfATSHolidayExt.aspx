<%@ Page Language="C#" %>
<%-- WfATSSubjectFrame 转到与它同一目录的这个地址，GetDataForClient 的审批地址则为 ATSManage/WfATSHolidayExt.aspx：
     一个页面只有一个标记文件，故带上原查询转到那里。 --%>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfATSHolidayExt</title>
  <script type="text/javascript">location.href = "../ATSManage/WfATSHolidayExt.aspx" + location.search;</script>
</head>
<body></body>
</html>
