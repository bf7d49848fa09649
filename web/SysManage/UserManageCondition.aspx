<%@ Page Language="C#" Inherits="HSWebUI.SysManage.UserManageCondition" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UserManageCondition</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdUseStatus" runat="server" />
    <input type="hidden" id="hdLinkStatus" runat="server" />
  </form>
</body>
</html>
