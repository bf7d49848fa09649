<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.KPIImport" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>KPIImport</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="file" id="uploadFile" runat="server" />
    <erp:KDErpButton id="imgBtn2" runat="server" />
    <erp:KDErpButton id="imgBtnOk" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <input type="hidden" id="hdFilePath" runat="server" />
    <erp:KDErpButton id="imgBtnNext" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <asp:LinkButton id="lbnExport" runat="server" Text="导出模版" />
    <script type="text/javascript">
      // 导出：把台账（myLedger）的表格作为可用表格软件打开的文件交给用户，文件名取台账的标题（Tag）
      function iLdgExportData() {
        var table = document.querySelector('#myLedger table');
        if (!table) return;
        var html = '<html><head><meta charset="utf-8" /></head><body>' + table.outerHTML + '</body></html>';
        var a = document.createElement('a');
        a.href = 'data:application/vnd.ms-excel;charset=utf-8,' + encodeURIComponent(html);
        a.download = ('<%= HttpUtility.JavaScriptStringEncode(myLedger.Tag) %>' || 'export') + '.xls';
        document.body.appendChild(a); a.click(); document.body.removeChild(a);
      }
    </script>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
