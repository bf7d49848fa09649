<%@ Page Language="C#" AutoEventWireup="false" Inherits="HRWebUI.FormManage.Generator1" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.KDHRWebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>Generator1</title>
</head>
<body>
  <form id="Form1" runat="server">
    <hr:FormBuilder id="MyForm" runat="server" />
    <hr:FormBuilder id="hidden" runat="server" Visible="false" />
  </form>
</body>
</html>
