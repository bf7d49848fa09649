<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Public.F7Select" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>F7Select</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddlField" runat="server" />
    <asp:TextBox id="txtValue" runat="server" />
    <asp:Button id="btnQuery" Text="查询" runat="server" />
    <asp:Literal id="ltResult" runat="server" />
    <input type="button" value="确定" onclick="f_ok()" />
    <input type="button" value="取消" onclick="window.close()" />
  </form>
  <script>
    // 确定：把所选行的主键、名称和单位全称交给打开本页的页面的 Callback 函数；没有选中时只关闭。
    function f_ok() {
      var ids = [], names = [], fullnames = [], boxes = document.getElementsByName('f7choice');
      for (var i = 0; i < boxes.length; i++)
        if (boxes[i].checked) { ids.push(boxes[i].value); names.push(boxes[i].getAttribute('data-name')); fullnames.push(boxes[i].getAttribute('data-fullname')); }
      var callback = new URLSearchParams(location.search).get('Callback');
      if (ids.length > 0 && window.opener && callback) window.opener[callback](ids, names, fullnames);
      window.close();
    }
  </script>
</body>
</html>
