<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.PermissionUnitTree" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PermissionUnitTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <erp:KDErpButton id="cancel" runat="server" OnClientClick="window.close(); return false;" />
    <erp:KDErpButton id="imgsure" runat="server" OnClientClick="return f_sure();" />
    <script type="text/javascript">
      // 勾选的组织单元交给打开本页的范围列表（hdMemberList）并由其保存
      function f_sure() {
        var ids = [];
        var boxes = document.querySelectorAll("label[CID] > input[type=checkbox]");
        for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].parentNode.getAttribute("CID"));
        opener.document.getElementById("hdMemberList").value = ids.join(",");
        opener.__doPostBack("lbAddMember", "");
        close();
        return false;
      }
    </script>
  </form>
</body>
</html>
