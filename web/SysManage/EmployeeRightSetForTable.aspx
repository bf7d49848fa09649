<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.EmployeeRightSetForTable" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeRightSetForTable</title>
  <script type="text/javascript">
    // The message box of the code (info.title, info.msg, info.advanced), shown as a message.
    function KDMsgBox(path, type, info) { alert(info.title + "\n" + info.msg + (info.advanced && info.advanced != info.msg ? "\n" + info.advanced : "")); return true; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Table id="myTable" runat="server" />
    <asp:Table id="tableHeader" runat="server" />
    <asp:LinkButton id="lb_save" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <script type="text/javascript">
      // 保存：须确认时先问（代码写入的脚本），再由 lb_save 保存
      function f_save() {
<asp:Literal id="content" runat="server" />
      }
      // 有修改权的表必有查看权；去掉查看权即去掉修改权
      function onWriteCheckBoxChange(id) { if (document.getElementById(id).checked) document.getElementById(id.replace("_Write", "_Read")).checked = true; }
      function onReadCheckBoxChange(id) { if (!document.getElementById(id).checked) document.getElementById(id.replace("_Read", "_Write")).checked = false; }
    </script>
    <input type="button" value="保存" onclick="f_save()" />
  </form>
</body>
</html>
