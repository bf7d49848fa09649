<%@ Page Language="C#" AutoEventWireup="false" Inherits="HRWebUI.WorkflowEnactment.CreateEvateProcessWizard_Step3" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateEvateProcessWizard_Step3</title>
  <script type="text/javascript">
    // 向导的一步：本页的输入项以"名称=值|…"存入会话（ClientGetData?source=sessionAddValue），再转到 url
    function f_go(url) {
      var s = "", f = document.forms[0].elements;
      for (var i = 0; i < f.length; i++)
        if (f[i].name && f[i].name.indexOf("__") != 0 && f[i].type != "submit" && f[i].name != "hdIsExistFlow") s += f[i].name + "=" + f[i].value + "|";
      var x = new XMLHttpRequest();
      x.open("POST", "ClientGetData.aspx?source=sessionAddValue", false);
      x.send("<root>" + s.replace(/&/g, "&amp;").replace(/</g, "&lt;") + "</root>");
      location.href = url;
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" OnClientClick="window.close(); return false;" />
    <erp:KDErpButton id="btn_previous_1" runat="server" OnClientClick="f_go('CreateEvateProcessWizard_Step3_1.aspx'); return false;" />
    <erp:KDErpButton id="btn_next_1" runat="server" OnClientClick="f_go('CreateEvateProcessWizard_Step4.aspx'); return false;" />
    <%-- 每级一个节点，并发的级有其并发节点数个节点；节点依次编号 1…，allActivityCount 为节点总数 --%>
    <% int n = 0; for (int level = 1; level <= counter; level++) { int count = IsExistConcurrent(level) ? GetTheLevelConcurrentCount(level) : 1; for (int i = 1; i <= count; i++) { n++; %>
    <div>第 <%= level %> 级<%= count > 1 ? "（并发 " + i + "）" : "" %>：
      节点名称 <input type="text" name="customName_<%= n %>" />
      处理人类型 <select name="activity<%= n %>_handlerType"><option value="5">关系</option><option value="0">职位</option><option value="4">员工</option><option value="6">组织单元</option></select>
      关系 <select onchange="f_relation(<%= n %>, this)"><option value=""></option><option value="C9A07D08-CB67-4B46-889F-A87584746B80">本人</option><option value="5DB0E580-29A2-443C-BBBC-0AAE3EA11FA3">直接上级</option><option value="25E3E848-464F-4C11-9803-0028C87CD8B7">间接上级</option><option value="14B611E3-F589-4302-8DEB-7A381E9E3A47">下属</option><option value="2AEC7433-2597-4394-8DF5-417F739F1013">同事</option></select>
      参照 <select name="activity<%= n %>_Ref"><option value="-1">考核对象</option><% for (int r = 0; r < n - 1; r++) { %><option value="<%= r %>">节点 <%= r + 1 %></option><% } %></select>
      组织单元处理人 <select name="activity<%= n %>_RefMen"><option value="0">负责人</option><option value="1">含下级单元</option><option value="2">不含下级单元</option></select>
      处理人 ID <input type="text" name="activity<%= n %>_handlerId" /> 处理人 <input type="text" name="activity<%= n %>_handler" />
    </div>
    <% } } %>
    <input type="hidden" name="allActivityCount" value="<%= n %>" />
    <script type="text/javascript">
      // 关系处理人：所选关系的 ID 与名称作为该节点的处理人（关系 ID 依次为 CreateEvateProcessWizard_confirm 的关系代码 2、4、1、3、5，名称推断）
      function f_relation(n, select) {
        var f = document.forms[0];
        f["activity" + n + "_handlerId"].value = select.value;
        f["activity" + n + "_handler"].value = select.value == "" ? "" : select.options[select.selectedIndex].text;
      }
    </script>
  </form>
</body>
</html>
