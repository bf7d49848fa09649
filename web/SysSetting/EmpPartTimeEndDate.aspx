<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysSetting.EmpPartTimeEndDate" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpPartTimeEndDate</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <input type="hidden" id="hdEndDate" runat="server" />
  </form>
</body>
</html>
