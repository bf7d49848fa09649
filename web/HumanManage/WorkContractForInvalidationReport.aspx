<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.WorkContractForInvalidationReport" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WorkContractForInvalidationReport</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:LinkButton id="lbnRefresh" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <input type="hidden" id="hdRtnValue" runat="server" />
    <input type="hidden" id="hdFilter" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
