<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.SystemSettingOrgLevel" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SystemSettingOrgLevel</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbsave" runat="server" />
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <script type="text/javascript">
      // 所选节点的 ID（节点 CID）与名称
      var selectedId = "", selectedText = "";
      document.onclick = function (e) { var l = e.target.closest("label[CID]"); if (l) { selectedId = l.getAttribute("CID"); selectedText = l.getAttribute("Text"); } };
      function f_open(url) { if (selectedId) window.open(url + selectedId); }
    </script>
    <a href="#" onclick="f_open('OrgLevelCreate.aspx?mode=create&nodeid='); return false;">新增下级</a>
    <a href="#" onclick="f_open('OrgLevelCreate.aspx?mode=insert&nodeid='); return false;">插入</a>
    <a href="#" onclick="f_open('OrgLevelModify.aspx?nodeid='); return false;">修改</a>
    <a href="#" onclick="f_open('OrgLevelDrop.aspx?nodeid='); return false;">删除</a>
  </form>
</body>
</html>
