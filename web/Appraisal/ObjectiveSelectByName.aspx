<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.ObjectiveSelectByName" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveSelectByName</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="f_return(); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <asp:Literal id="ltscript" runat="server" />
    <script type="text/javascript">
      // 选择格（IsChecked）为勾选框；确定把所勾的第一个目标的内容交回打开本页的新建/修改目标页的目标内容（列表不带目标 ID，故不作引用）
      var spread = document.getElementById('KDSpread1');
      [].forEach.call(spread.querySelectorAll('td[field=IsChecked]'), function (td) {
        var box = document.createElement('input'); box.type = 'checkbox'; box.checked = td.textContent == '1'; td.textContent = ''; td.appendChild(box);
      });
      function f_return() {
        var box = spread.querySelector('td[field=IsChecked] input:checked');
        if (!box) return;
        opener.document.getElementById('txtContent').value = box.closest('tr').querySelector('td[field=Content]').textContent;
        close();
      }
    </script>
  </form>
</body>
</html>
