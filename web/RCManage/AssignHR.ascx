<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.RCManage.AssignHR" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AssignHR</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgOk" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
    <input type="hidden" id="hdHrID" runat="server" />
    <asp:TextBox id="HrID" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <asp:LinkButton id="lbAction" runat="server" />
  </form>
</body>
</html>
