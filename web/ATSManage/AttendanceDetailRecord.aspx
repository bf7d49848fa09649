<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.ATSManage.AttendanceDetailRecord" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendanceDetailRecord</title>
</head>
<body>
  <form id="Form1" runat="server">
    <hrp:HRPrint id="myLedger" runat="server" />
    <asp:LinkButton id="lbFilter" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="hdFilter" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
