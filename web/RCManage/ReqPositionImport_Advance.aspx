<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ReqPositionImport_Advance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReqPositionImport_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtCompany" runat="server" />
    <input type="hidden" id="unitcode" runat="server" />
    <asp:RadioButton id="rdbBeyondZero" runat="server" />
    <asp:RadioButton id="rdbAll" runat="server" />
    <script type="text/javascript">
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式："组织单元代码|名称|显示所有职位"（第三项为需求职位列表读的，推断：1 所有，0 空缺大于零）
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        return v('unitcode') + '|' + v('txtCompany') + '|' + (document.getElementById('rdbAll').checked ? '1' : '0');
      }
    </script>
  </form>
</body>
</html>
