<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveSelectSkill" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveSelectSkill</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnRef" runat="server" OnClientClick="f_return(true); return false;" />
    <erp:KDErpButton id="imgBtnCopy" runat="server" OnClientClick="f_return(false); return false;" />
    <erp:KDErpButton id="imgBtnClose" runat="server" OnClientClick="window.close(); return false;" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="CategoryName" />
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="Content" />
        <asp:BoundColumn DataField="LevelName" />
        <asp:BoundColumn DataField="LevelDescription" />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript">
      // 所点的素质指标行（itemid 即职位素质 ID，content 为指标内容，standard 为各级别标准）交回打开本页的新建/修改目标页：
      // 目标内容与考核标准；引用时 hdFlagValue 为 refcompetence、hdRefID 为该行 ID，复制时不带引用。
      var row = null;
      document.onclick = function (e) { var r = e.target.closest("tr[itemid]"); if (r) row = r; };
      function f_return(isRef) {
        if (!row) return;
        var d = opener.document, set = function (id, v) { var el = d.getElementById(id); if (el) el.value = v; };
        set('txtContent', row.getAttribute('content')); set('txtComment', row.getAttribute('standard'));
        set('hdFlagValue', isRef ? 'refcompetence' : ''); set('hdRefID', isRef ? row.getAttribute('itemid') : '');
        close();
      }
    </script>
  </form>
</body>
</html>
