<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfPermissionUnitTree" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfPermissionUnitTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <erp:KDErpButton id="cancel" runat="server" OnClientClick="window.close(); return false;" />
    <erp:KDErpButton id="imgsure" runat="server" OnClientClick="f_sure(); return false;" />
    <script type="text/javascript">
      // 勾选的组织单元（节点 Tag 为"ID~名称~代码"）的代码作为拥有者的流程范围交给 ClientGetData（setrange），再刷新打开本页的范围列表
      function f_sure() {
        var codes = [], boxes = document.querySelectorAll("label[Tag] > input[type=checkbox]");
        for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) codes.push(boxes[i].parentNode.getAttribute("Tag").split("~")[2]);
        var q = new URLSearchParams(location.search), x = new XMLHttpRequest();
        x.open("POST", "ClientGetData.aspx?source=setrange&processid=" + q.get("processid"));
        x.onload = function () {
          if (x.responseText.indexOf("succeed") < 0) { alert(x.responseText); return; }
          if (window.opener) opener.location.reload();
          window.close();
        };
        x.send("<root><Units>" + codes.join(",") + "</Units><Owners><Owner><OwnerID>" + q.get("ownerid") + "</OwnerID><OwnerType>" + q.get("ownertype") + "</OwnerType></Owner></Owners></root>");
      }
    </script>
  </form>
</body>
</html>
