<%@ Page Language="C#" AutoEventWireup="false" Inherits="HRWebUI.WorkflowEnactment.CreateEvateProcessWizard_Step2" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateEvateProcessWizard_Step2</title>
  <script type="text/javascript">
    var solutionid = "<%= _solutionid %>";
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
    <erp:KDErpButton id="btn_previous_1" runat="server" OnClientClick="f_go('CreateEvateProcessWizard_Step1.aspx?return=1&solutionid=' + solutionid); return false;" />
    <erp:KDErpButton id="btn_next_1" runat="server" OnClientClick="f_next(); return false;" />
    流程名称 <input type="text" name="processName" />
    流程编码 <input type="text" name="processCode" />
    <label><input type="checkbox" id="chkSpecial" onclick="f_special()" />作为方案的考核流程</label>
    流程级数 <input type="text" name="levelNum" value="1" />
    并发流程级总数 <input type="text" name="concurrentNum" value="0" />
    <input type="hidden" id="hdSpecial" runat="server" />
    <input type="hidden" id="hdIsExistFlow" runat="server" />
    <script type="text/javascript">
      // 方案已有考核流程时，新流程默认作为职位的考核流程（hdSpecial 为 "true" 时作为方案的流程，推断）
      function f_special() { document.getElementById("hdSpecial").value = document.getElementById("chkSpecial").checked ? "true" : "false"; }
      document.getElementById("chkSpecial").checked = document.getElementById("hdIsExistFlow").value != "true";
      f_special();
      // 流程名称、编码已存在时（ClientGetData?source=checkprocess 交回提示）不往下走
      function f_next() {
        var f = document.forms[0], x = new XMLHttpRequest();
        x.open("GET", "ClientGetData.aspx?source=checkprocess&processcode=" + encodeURIComponent(f.processCode.value) + "&processname=" + encodeURIComponent(f.processName.value), false);
        x.send();
        if (x.responseText != "") { alert(x.responseText); return; }
        f_go('CreateEvateProcessWizard_Step3_1.aspx');
      }
    </script>
  </form>
</body>
</html>
