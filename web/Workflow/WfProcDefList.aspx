<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfProcDefList" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProcDefList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script>
      function f_ChkShowAllChanged(checked) { location.search = location.search.replace(/&showAll=[^&]*/i, "") + "&showAll=" + (checked ? "yes" : "no"); }
    </script>
    <asp:CheckBox id="chkShowAll" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
  </form>
</body>
</html>
