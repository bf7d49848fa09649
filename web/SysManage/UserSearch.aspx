<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.UserSearch" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UserSearch</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="text" id="txtKeyword" />
    <input type="checkbox" id="chkAccount" checked="checked" />用户名
    <input type="checkbox" id="chkDescription" />用户说明
    <input type="checkbox" id="chkFuzzy" checked="checked" />模糊匹配
    <input type="button" value="确定" onclick="f_search()" />
    <script type="text/javascript">
      // 用户列表按 SearchOption（关键字;用户名;用户说明;模糊匹配）查找
      function f_search() {
        var option = [document.getElementById("txtKeyword").value, document.getElementById("chkAccount").checked,
          document.getElementById("chkDescription").checked, document.getElementById("chkFuzzy").checked].join(";");
        opener.location.href = "NormalUserList.aspx?DataRightSet=UserManage&SearchOption=" + encodeURIComponent(option);
        close();
      }
    </script>
  </form>
</body>
</html>
