<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.TRManage.TrainNoteExport" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainNoteExport</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <script type="text/javascript">
      // 台账导出：把台账的表格（表头与各行）交给用户，存为 Excel 能打开的表格文件
      function iLdgExportData() {
        var html = '<html><head><meta charset="utf-8"></head><body>' + document.getElementById("myLedger").innerHTML + "</body></html>";
        var a = document.createElement("a");
        a.href = "data:application/vnd.ms-excel;charset=utf-8," + encodeURIComponent(html);
        a.download = "员工培训记录导入模板.xls";
        document.body.appendChild(a);
        a.click();
      }
    </script>
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbExport" runat="server" />
    <erp:KDXGrid id="xgEmployee" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn Type="dropdownlist" />
      </erp:Header>
    </erp:KDXGrid>
  </form>
</body>
</html>
