<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.WfEventLog" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hrp" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee.ERP.HRMS.KDHRWebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfEventLog</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <hrp:HRPrint id="myLedger" runat="server" />
    <a href="#" onclick="if (confirm('<%= IfClearEventLog %>')) { var d = frames['frmEdit'].document; d.getElementById('txtTableType').value = 'EventLog'; d.forms[0].submit(); } return false;">清空</a>
    <iframe name="frmEdit" src="WfTableEdit.aspx" style="display:none"></iframe>
  </form>
</body>
</html>
