<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainTeacherTypeTree" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainTeacherTypeTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn1" runat="server" OnClientClick="f_ok(); return false;" />
    <erp:KDErpButton id="imgBtn2" runat="server" OnClientClick="window.close(); return false;" />
    <kd:KDTreeView id="kdTreeView" runat="server" />
    <iframe name="frmright"></iframe>
    <script type="text/javascript">
      // 所点的类别节点（label 的 cid、text）；选择窗口（有 opener）里点节点只选中它，确定交回打开本页的讲师编辑页（TrainTeacherEdit）讲师类别的 hdTypeID、txtTrainTypeName
      var node = null;
      document.onclick = function (e) { var l = e.target.closest("label[cid]"); if (l && opener) { node = l; e.preventDefault(); } };
      function f_ok() {
        if (!node || !opener) return;
        opener.document.getElementById("hdTypeID").value = node.getAttribute("cid");
        opener.document.getElementById("txtTrainTypeName").value = node.getAttribute("text");
        window.close();
      }
    </script>
  </form>
</body>
</html>
