<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.PermissionTree" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PermissionTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn1" runat="server" OnClientClick="return f_sure();" />
    <erp:KDErpButton id="imgBtn2" runat="server" OnClientClick="window.close(); return false;" />
    <ie:TreeView id="treeView" runat="server" />
    <input type="hidden" id="hdUserSelectedItems" runat="server" />
    <input type="hidden" id="hdSeletedItems" runat="server" />
    <asp:LinkButton id="lkbUpdate" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <script type="text/javascript">
      // 勾选框所在节点的权限 ID（节点数据）；已有的权限（hdSeletedItems）先勾上，确定时所勾的交给 lkbUpdate 保存
      function f_right(box) { var a = box.parentNode.querySelector(":scope > a"); return a ? a.getAttribute("nodedata") : ""; }
      var boxes = document.querySelectorAll("li > input[type=checkbox]");
      var owned = "," + document.getElementById("hdSeletedItems").value.toLowerCase() + ",";
      for (var i = 0; i < boxes.length; i++) if (owned.indexOf("," + f_right(boxes[i]).toLowerCase() + ",") >= 0) boxes[i].checked = true;
      function f_sure() {
        var ids = [];
        for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(f_right(boxes[i]));
        document.getElementById("hdUserSelectedItems").value = ids.join(",");
        __doPostBack("lkbUpdate", "");
        return false;
      }
    </script>
  </form>
</body>
</html>
