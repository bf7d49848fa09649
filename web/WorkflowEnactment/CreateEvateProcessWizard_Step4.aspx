<%@ Page Language="C#" AutoEventWireup="false" Inherits="HRWebUI.WorkflowEnactment.CreateEvateProcessWizard_Step4" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateEvateProcessWizard_Step4</title>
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
    <erp:KDErpButton id="btn_previous_1" runat="server" OnClientClick="f_go('CreateEvateProcessWizard_Step3.aspx'); return false;" />
    <erp:KDErpButton id="btn_next_1" runat="server" OnClientClick="f_go('CreateEvateProcessWizard_Step5.aspx'); return false;" />
    <%-- 权重（%）：每级一项，并发的级先有该级一项，再有各并发节点一项（CreateEvateProcessWizard_confirm 读 activityN_percent 的编号）；各节点是否允许打分、评论 --%>
    <% int n = 0, p = 0; for (int level = 1; level <= counter; level++) { bool concurrent = IsExistConcurrent(level); int count = concurrent ? GetTheLevelConcurrentCount(level) : 1; if (concurrent) { p++; %>
    <div>第 <%= level %> 级 权重(%) <input type="text" name="activity<%= p %>_percent" value="<%= GetParameter("activity" + p + "_percent") %>" /></div>
    <% } for (int i = 1; i <= count; i++) { n++; p++; %>
    <div><%= GetParameter("customName_" + n) %>（第 <%= level %> 级）：
      权重(%) <input type="text" name="activity<%= p %>_percent" value="<%= GetParameter("activity" + p + "_percent") %>" />
      允许打分 <select name="activity<%= n %>_allowPoint"><option value="true">是</option><option value="false" <%= GetParameter("activity" + n + "_allowPoint") == "false" ? "selected" : "" %>>否</option></select>
      允许评论 <select name="activity<%= n %>_allowRemark"><option value="true">是</option><option value="false" <%= GetParameter("activity" + n + "_allowRemark") == "false" ? "selected" : "" %>>否</option></select>
    </div>
    <% } } %>
  </form>
</body>
</html>
