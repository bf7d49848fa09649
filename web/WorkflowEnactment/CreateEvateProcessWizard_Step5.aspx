<%@ Page Language="C#" AutoEventWireup="false" Inherits="HRWebUI.WorkflowEnactment.CreateEvateProcessWizard_Step5" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateEvateProcessWizard_Step5</title>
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
    <erp:KDErpButton id="btn_previous_1" runat="server" OnClientClick="f_go('CreateEvateProcessWizard_Step4.aspx'); return false;" />
    <erp:KDErpButton id="btn_next_1" runat="server" OnClientClick="f_go('CreateEvateProcessWizard_confirm.aspx'); return false;" />
    <%-- 各节点是否为面谈人、绩效等级评定人（等级确认方式为 1 时没有评定人一项） --%>
    <% int n = 0; for (int level = 1; level <= counter; level++) { int count = IsExistConcurrent(level) ? GetTheLevelConcurrentCount(level) : 1; for (int i = 1; i <= count; i++) { n++; %>
    <div><%= GetParameter("customName_" + n) %>（第 <%= level %> 级）：
      面谈人 <select name="activity<%= n %>_interviewMan"><option value="false">否</option><option value="true" <%= GetParameter("activity" + n + "_interviewMan") == "true" ? "selected" : "" %>>是</option></select>
      <% if (appconfirmmode != 1) { %>绩效等级评定人 <select name="activity<%= n %>_setLevelMan"><option value="false">否</option><option value="true" <%= GetParameter("activity" + n + "_setLevelMan") == "true" ? "selected" : "" %>>是</option></select><% } %>
    </div>
    <% } } %>
  </form>
</body>
</html>
