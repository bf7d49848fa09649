<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.SelectCompanyTree" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SelectCompanyTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn1" runat="server" OnClientClick="return f_sure();" />
    <erp:KDErpButton id="imgBtn2" runat="server" OnClientClick="window.close(); return false;" />
    <script type="text/javascript">
      // 所选组织单元：节点的 Tag 为 名称~ID~代码
      var selectedTag = null;
      document.onclick = function (e) { var l = e.target.closest("label[Tag]"); if (l) selectedTag = l.getAttribute("Tag"); };
      function f_sure() {
        if (selectedTag) {
          var parts = selectedTag.split("~");
          opener.document.getElementById("txtRange").value = parts[0];
          opener.document.getElementById("hdRangeID").value = parts[1];
        }
        close();
        return false;
      }
    </script>
    <kd:KDTreeView id="treeveiw" runat="server" />
  </form>
</body>
</html>
