<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.LogClearMsgbox" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>LogClearMsgbox</title>
</head>
<body>
  <form id="Form1" runat="server">
    确定要清除日志吗？
    <input type="button" value="确定" onclick="opener.__doPostBack('lbClear', ''); window.close();" />
    <input type="button" value="取消" onclick="window.close();" />
  </form>
</body>
</html>
