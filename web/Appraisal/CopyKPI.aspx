<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.CopyKPI" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CopyKPI</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_sure" runat="server" OnClientClick="f_from();" />
    <erp:KDErpButton id="btn_cancel" runat="server" OnClientClick="window.close(); return false;" />
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <input type="hidden" id="periodID" runat="server" />
    <input type="hidden" id="FromGroupID" runat="server" />
    <iframe name="frmright"></iframe>
    <script type="text/javascript">
      // 复制来源：树中所点的方案周期在右框（CopyKPIDetail.aspx?periodId=…）打开，确定时取其周期 ID 与所选的分组（ddlGroupList）
      function f_from() {
        var f = window.frames['frmright'], m = /[?&]periodId=([^&]*)/i.exec(f.location.search), g = f.document.getElementById('ddlGroupList');
        document.getElementById('periodID').value = m ? m[1] : '';
        document.getElementById('FromGroupID').value = g ? g.value : '';
      }
    </script>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
