<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.ReleaseTip" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReleaseTip</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnStart" runat="server" OnClientClick="return f_release();" />
    <erp:KDErpButton id="btnExit" runat="server" OnClientClick="window.close(); return false;" />
    <erp:KDTextBox id="txtInfor" runat="server" />
    <script type="text/javascript">
      // 待发布的流程（procIdArray，本页代码写出）逐个由 defWebService 的 Release 发布，结果写入信息框
      function f_release() {
        var info = document.getElementById("txtInfor"), text = "<%= Ready %>\n";
        for (var i = 0; i < procIdArray.length; i++) {
          var x = new XMLHttpRequest();
          x.open("POST", "defWebService.asmx/Release", false);
          x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
          x.send("sProcID=" + encodeURIComponent(procIdArray[i]) + "&bRelease=true");
          var result = (x.responseXML && x.responseXML.documentElement) ? x.responseXML.documentElement.textContent : x.responseText;
          text += procNameArray[i] + " " + (result == "true" ? "<%= Succeed %>" : "<%= Failed %>" + " " + result) + "\n";
        }
        info.value = text + "<%= Over %>";
        return false;
      }
    </script>
  </form>
</body>
</html>
