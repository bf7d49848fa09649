<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.AppraisalEvaluate" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalEvaluate</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script type="text/javascript">
      // 评价指南附件的链接：按 FileID 下载 PubAttachmentFile（FormManage/AccessoryDownload.aspx 的 flag=0 分支），在新窗口中打开，表单不动
      function downLoadAttachment(fileId) { window.open('../FormManage/AccessoryDownload.aspx?flag=0&FileID=' + fileId); }
      // 评语框的 onkeydown：不许输入 Shift+220（“|”，表单数据的分隔符）
      function f_disableShift220() { var e = window.event; if (e && e.shiftKey && e.keyCode == 220) { e.preventDefault(); return false; } return true; }
    </script>
    <input type="hidden" id="hdPeriodSummaryData" runat="server" />
    <input type="hidden" id="hdObjectSummaryChangeXML" runat="server" />
    <input type="hidden" id="hdAppraiseLevel" runat="server" />
    <asp:Table id="tbInfo" runat="server" />
    <asp:Panel id="EditInfo" runat="server" />
    <erp:KDTabStrip id="KDTabStrip1" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
  </form>
</body>
</html>
