<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Trees.PeriodSurveyRole" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PeriodSurveyRole</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="KDTreeView1" runat="server" />
    <erp:KDErpButton id="btnOk" runat="server" OnClientClick="f_ok(); return false;" />
    <erp:KDErpButton id="btnCancel" runat="server" OnClientClick="window.close(); return false;" />
    <script type="text/javascript">
      // 勾选的评价关系（节点 ID 为关系序号）交回打开本页的高级页面：hdRole 序号、txtRole 名称，逗号分隔（推断）
      function f_ok() {
        var ids = [], names = [], boxes = document.querySelectorAll("label[CID] > input:checked");
        for (var i = 0; i < boxes.length; i++) {
          var l = boxes[i].parentNode;
          if (l.getAttribute("CID") != "root") { ids.push(l.getAttribute("CID")); names.push(l.getAttribute("Text")); }
        }
        opener.document.getElementById("hdRole").value = ids.join(",");
        opener.document.getElementById("txtRole").value = names.join(",");
        close();
      }
    </script>
  </form>
</body>
</html>
