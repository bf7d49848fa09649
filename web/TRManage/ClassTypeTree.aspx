<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.ClassTypeTree" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>培训课程类别</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="kdTreeView" runat="server" />
    <p>
      <erp:KDErpButton id="imgBtn1" runat="server" OnClientClick="f_ok(); return false;" />
      <erp:KDErpButton id="imgBtn2" runat="server" OnClientClick="window.close(); return false;" />
    </p>
    <script type="text/javascript">
      // 所点的类别节点（label 的 cid、text）；选择窗口（有 opener）里点节点只选中它，确定交给打开本页者的 f_setClassType（课程类别编辑页 ClasstypeEdit 的上级类别、能力素质 CompetencyEdit 的课程类别、培训需求 TrainRequirementEdit 与培训申请 TrainApplicationEdit 的课程类型）
      var node = null;
      document.onclick = function (e) { var l = e.target.closest("label[cid]"); if (l && opener) { node = l; e.preventDefault(); } };
      function f_ok() {
        if (!node || !opener) return;
        opener.f_setClassType(node.getAttribute("cid"), node.getAttribute("text"));
        window.close();
      }
    </script>
  </form>
</body>
</html>
