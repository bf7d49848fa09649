<%@ Page Language="C#" AutoEventWireup="false" Inherits="HRWebUI.WorkflowEnactment.CreateEvateProcessWizard_confirm" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CreateEvateProcessWizard_confirm</title>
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
    <erp:KDErpButton id="btn_previous_1" runat="server" OnClientClick="f_go('CreateEvateProcessWizard_Step5.aspx'); return false;" />
    <erp:KDErpButton id="imageOK" runat="server" />
    <asp:TextBox id="txtDetails" runat="server" TextMode="MultiLine" Rows="12" Columns="80" />
  </form>
</body>
</html>
