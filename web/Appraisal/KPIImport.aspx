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
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbRefresh" runat="server" />
    <input type="hidden" id="hdFilePath" runat="server" />
    <erp:KDErpButton id="imgBtnNext" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <asp:LinkButton id="lbnExport" runat="server" />
  </form>
</body>
</html>
