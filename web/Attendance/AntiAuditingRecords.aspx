<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.AntiAuditingRecords" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AntiAuditingRecords</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSure" runat="server" />
    <script type="text/javascript">
      // 信息框：显示标题、信息及其详细内容，确定时返回 'ok!' 加 info.retvalue
      function KDMsgBox(path, type, info) {
        return confirm(info.title + '\n' + info.msg + '\n' + info.advanced) ? 'ok!' + (info.retvalue || '') : 'cancel';
      }
    </script>
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Label id="message" runat="server" />
    <asp:Literal id="title" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <erp:KDErpButton id="imgHightLevel" runat="server" />
  </form>
</body>
</html>
