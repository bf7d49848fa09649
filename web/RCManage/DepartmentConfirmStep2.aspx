<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.RCManage.DepartmentConfirmStep2" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>DepartmentConfirmStep2</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdUseWorkFlow" runat="server" />
    <erp:KDErpButton id="imgOk" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
  </form>
</body>
</html>
