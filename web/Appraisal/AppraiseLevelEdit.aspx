<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraiseLevelEdit" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraiseLevelEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSave" runat="server" Text="保存" OnClientClick="f_collect();" />
    <input type="hidden" id="hdAPGatherId" runat="server" />
    <input type="hidden" id="hdAppraiseLevel" runat="server" />
    <input type="hidden" id="hdAppraiseLevelId" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:DropDownList id="ddlSortItem" runat="server" AutoPostBack="true" />
    <asp:DropDownList id="ddlSortFlag" runat="server" AutoPostBack="true" />
    <script type="text/javascript">
      // 绩效等级在表格的 AppraiseLevel 格中录入：方案的等级组给出选项时（ComboBoxDataSource_Str 的 SPComboBox：Name 显示、Value 为等级 ID）
      // 为下拉框，否则为文本框。保存时各行的 ID（考核结果）、等级名称与等级 ID 以 $（代码的 splitFlag）分隔放入三个隐藏域。
      var spread = document.getElementById('KDSpread1');
      var combo = '<%= HttpUtility.JavaScriptStringEncode(KDSpread1.ComboBoxDataSource_Str) %>'.replace(/^AppraiseLevel=/, '');
      var levels = combo ? [].map.call(new DOMParser().parseFromString(combo, 'text/xml').getElementsByTagName('Items'), function (it) {
        return { name: it.getElementsByTagName('Name')[0].textContent, id: it.getElementsByTagName('Value')[0].textContent };
      }) : null;
      if (spread) [].forEach.call(spread.querySelectorAll('td[field=AppraiseLevel]'), function (td) {
        var now = td.textContent, box;
        if (levels) {
          box = document.createElement('select'); box.add(new Option('', ''));
          levels.forEach(function (l) { var o = new Option(l.name, l.id); if (l.name == now) o.selected = true; box.add(o); });
        } else { box = document.createElement('input'); box.value = now; }
        td.textContent = ''; td.appendChild(box);
      });
      function f_collect() {
        var ids = [], names = [], levelIds = [];
        if (spread) [].forEach.call(spread.querySelectorAll('td[field=AppraiseLevel]'), function (td) {
          var box = td.firstChild;
          ids.push(td.parentNode.querySelector('td[field=ID]').textContent);
          if (box.tagName == 'SELECT') { names.push(box.selectedIndex > 0 ? box.options[box.selectedIndex].text : ''); levelIds.push(box.value); }
          else names.push(box.value);
        });
        document.getElementById('hdAPGatherId').value = ids.join('$');
        document.getElementById('hdAppraiseLevel').value = names.join('$');
        document.getElementById('hdAppraiseLevelId').value = levels ? levelIds.join('$') : '';
      }
    </script>
  </form>
</body>
</html>
