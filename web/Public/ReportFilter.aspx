<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Public.ReportFilter" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReportFilter</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lblReport" runat="server" />
    <div>
      <asp:DropDownList id="ddlSchema" runat="server" AutoPostBack="true" />
      <asp:TextBox id="txtSchemaName" runat="server" />
      <erp:KDErpButton id="btnSave" runat="server" />
      <erp:KDErpButton id="btnDelete" runat="server" />
      <erp:KDErpButton id="btnDefault" runat="server" />
    </div>
    <asp:Repeater id="rptCondition" runat="server">
      <ItemTemplate>
        <div>
          <asp:DropDownList id="ddlField" runat="server" CssClass="field" onchange="f_field(this, true)" />
          <asp:DropDownList id="ddlCompare" runat="server" />
          <asp:TextBox id="txtValue" runat="server" CssClass="value" />
          <select class="choice" style="display:none" onchange="f_choose(this)"></select>
          <input type="button" class="pick" value="..." style="display:none" onclick="f_pick(this)" />
          <input type="hidden" id="hdValue" runat="server" class="key" />
          <asp:DropDownList id="ddlLink" runat="server" />
        </div>
      </ItemTemplate>
    </asp:Repeater>
    <asp:Repeater id="rptSort" runat="server">
      <ItemTemplate>
        <div>
          <asp:DropDownList id="ddlSortField" runat="server" />
          <asp:DropDownList id="ddlSort" runat="server" />
        </div>
      </ItemTemplate>
    </asp:Repeater>
    <asp:CheckBoxList id="cblProject" runat="server" RepeatColumns="4" />
    <input type="hidden" id="hdHighLevels" runat="server" />
    <% if (HighLevelUrl != "") { %>
    <iframe id="frmHighLevel" name="frmHighLevel" src="<%= HighLevelUrl %>"></iframe>
    <% } %>
    <input type="hidden" id="hdProject" runat="server" />
    <% if (ProjectUrl != "") { %>
    <iframe id="frmProject" name="frmProject" src="<%= ProjectUrl %>"></iframe>
    <% } %>
    <input type="hidden" id="hdStatMode" runat="server" />
    <% if (StatModeUrl != "") { %>
    <iframe id="frmStatMode" name="frmStatMode" src="<%= StatModeUrl %>"></iframe>
    <% } %>
    <erp:KDErpButton id="btnOK" runat="server" />
    <script type="text/javascript">
      // 保存、确定前取高级页面的条件串、显示项目页面所选的字段和统计方式页面的统计方式（推断：各页以 GetHighLevels()、GetProjects()、GetStatMode() 交出）
      document.getElementById('Form1').onsubmit = function () {
        try { var v = frames['frmHighLevel'].GetHighLevels(); if (v != null) document.getElementById('hdHighLevels').value = v; } catch (e) { }
        try { var p = frames['frmProject'].GetProjects(); if (p != null) document.getElementById('hdProject').value = p; } catch (e) { }
        try { var m = frames['frmStatMode'].GetStatMode(); if (m != null) document.getElementById('hdStatMode').value = m; } catch (e) { }
      };
      // 条件的取值（代码页的 ValueRefs）：select 字段在列表中选，dialog 字段打开其 F7 选择页面或 Trees/ 页面（以 Callback 交回）；
      // 所选的值（主键）放入 hdValue，文字（名称）放入比较值框；换字段时清空。其他字段照旧输入
      var valueRefs = <%= ValueRefs %>, pickRow = null;
      function f_parts(el) {
        var row = el.parentNode;
        return { field: row.querySelector('.field'), text: row.querySelector('.value'), choice: row.querySelector('.choice'), pick: row.querySelector('.pick'), key: row.querySelector('.key') };
      }
      function f_field(field, changed) {
        var p = f_parts(field), ref = valueRefs[field.value];
        if (changed) { p.text.value = ''; p.key.value = ''; }
        p.text.readOnly = !!ref;
        p.text.style.display = ref && ref.options ? 'none' : '';
        p.choice.style.display = ref && ref.options ? '' : 'none';
        p.pick.style.display = ref && ref.url ? '' : 'none';
        p.choice.options.length = 0;
        if (ref && ref.options) {
          p.choice.options.add(new Option('', ''));
          for (var i = 0; i < ref.options.length; i++) {
            var chosen = ref.options[i][0] == p.key.value;
            p.choice.options.add(new Option(ref.options[i][1], ref.options[i][0], chosen, chosen));
          }
        }
      }
      function f_choose(choice) {
        var p = f_parts(choice);
        p.key.value = choice.value;
        p.text.value = choice.value == '' ? '' : choice.options[choice.selectedIndex].text;
      }
      function f_pick(button) {
        pickRow = f_parts(button);
        var url = valueRefs[pickRow.field.value].url;
        window.open(url + (url.indexOf('?') == -1 ? '?' : '&') + 'Callback=f_picked', 'F7Select', 'width=700,height=500,resizable=yes,scrollbars=yes');
      }
      function f_picked(ids, names) {
        if (pickRow && ids.length > 0) { pickRow.key.value = ids[0]; pickRow.text.value = names[0]; }
      }
      var conditionFields = document.querySelectorAll('select.field');
      for (var i = 0; i < conditionFields.length; i++) f_field(conditionFields[i], false);
      <asp:Literal id="ltScript" runat="server" />
    </script>
  </form>
</body>
</html>
