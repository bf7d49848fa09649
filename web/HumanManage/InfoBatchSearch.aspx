<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.InfoBatchSearch" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>InfoBatchSearch</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnSure" runat="server" />
    <erp:KDErpButton id="btn_reinstall_1" runat="server" />
    <asp:LinkButton id="lbsubmit" runat="server" />
    <asp:Literal id="ltBuildCon" runat="server" />
    <input type="hidden" id="constr" runat="server" />
    <input type="hidden" id="hdtbfds" runat="server" />
    <asp:LinkButton id="lbselectTable" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
