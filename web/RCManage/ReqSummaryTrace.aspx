<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ReqSummaryTrace" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReqSummaryTrace</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDXGrid id="KDXGrid1" runat="server" />
    <asp:TextBox id="txtToHandle" runat="server" />
  </form>
</body>
</html>
