<%@ Page Language="C#" Inherits="Kingdee.Erp.Base.Workflow.workflow.WfProxyCondition" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProxyCondition</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="form1" runat="server">
    <input type="hidden" id="hdPlan" runat="server" />
    <input type="hidden" id="hdStart" runat="server" />
    <input type="hidden" id="hdStop" runat="server" />
    <input type="hidden" id="hdFail" runat="server" />
    <label><input type="checkbox" id="cbPlan" onclick="f_status(this, 'hdPlan')" />未启用</label>
    <label><input type="checkbox" id="cbStart" onclick="f_status(this, 'hdStart')" />已启用</label>
    <label><input type="checkbox" id="cbStop" onclick="f_status(this, 'hdStop')" />停用</label>
    <label><input type="checkbox" id="cbFail" onclick="f_status(this, 'hdFail')" />已失效</label>
    代理人 <asp:TextBox id="txtAgent" runat="server" onkeydown="if (event.keyCode == 46) { this.value = ''; document.getElementById('hdAgentID').value = ''; }" />
    <img src="../images/lookup.gif" alt="选择代理人" onclick="F7Open('employee', false, 'f_setAgent', '<%= AgentRangesCode %>');" />
    <asp:HiddenField id="hdAgentID" runat="server" />
    被代理人 <asp:TextBox id="txtPrincipal" runat="server" onkeydown="if (event.keyCode == 46 &amp;&amp; document.getElementById('hdIsAdmin').value.toLowerCase() == 'true') { this.value = ''; document.getElementById('hdPrincipalID').value = ''; }" />
    <img src="../images/lookup.gif" alt="选择被代理人" onclick="if (v('hdIsAdmin').toLowerCase() == 'true') F7Open('employee', false, 'f_setPrincipal', '<%= PrincipalRangesCode %>');" />
    <asp:HiddenField id="hdPrincipalID" runat="server" />
    <input type="hidden" id="hdIsAdmin" runat="server" />
    <input type="hidden" id="hdAgent" runat="server" />
    <input type="hidden" id="hdPrincipal" runat="server" />
    <input type="button" value="确定" onclick="f_ok()" />
    <input type="button" value="取消" onclick="window.close()" />
    <script type="text/javascript">
      function v(id) { return document.getElementById(id).value; }
      // 各状态勾选时为 "1"（列表按 "1" 取该状态），名称框显示代码交回的姓名
      function f_status(cb, id) { document.getElementById(id).value = cb.checked ? "1" : ""; }
      document.getElementById("cbPlan").checked = v("hdPlan") == "1";
      document.getElementById("cbStart").checked = v("hdStart") == "1";
      document.getElementById("cbStop").checked = v("hdStop") == "1";
      document.getElementById("cbFail").checked = v("hdFail") == "1";
      document.getElementById("txtAgent").value = v("hdAgent");
      document.getElementById("txtPrincipal").value = v("hdPrincipal");
      if (v("hdIsAdmin").toLowerCase() != "true") document.getElementById("txtPrincipal").readOnly = true;
      // 员工 F7（单选：本页按方案读回时每项取一个职员）交回的代理人、被代理人：ID 放入 hdAgentID/hdPrincipalID，姓名显示在名称框
      function f_setAgent(ids, names) { document.getElementById("hdAgentID").value = ids[0]; document.getElementById("txtAgent").value = names[0]; }
      function f_setPrincipal(ids, names) { document.getElementById("hdPrincipalID").value = ids[0]; document.getElementById("txtPrincipal").value = names[0]; }
      // 高级条件，列表（ProxyDB）与本页按 SchemaId 读回的格式："未启用~已启用~停用~已失效~代理人ID~被代理人ID"
      function GetHighLevels() {
        return [v("hdPlan"), v("hdStart"), v("hdStop"), v("hdFail"), v("txtAgent") == "" ? "" : v("hdAgentID"), v("txtPrincipal") == "" ? "" : v("hdPrincipalID")].join("~");
      }
      function f_ok() { opener.f_filter(GetHighLevels()); close(); }
    </script>
  </form>
</body>
</html>
