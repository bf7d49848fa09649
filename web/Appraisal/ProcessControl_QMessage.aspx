<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ProcessControl_QMessage" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ProcessControl_QMessage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_sure_1" runat="server" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:TextBox id="txtContent" runat="server" />
    <asp:Label id="lbError" runat="server" />
    <asp:TextBox id="txtReceiver" runat="server" />
    <asp:TextBox id="txtTitle" runat="server" />
    <input type="hidden" id="projectId" runat="server" />
    <asp:TextBox id="txtSender" runat="server" />
    <input type="hidden" id="hdDate" runat="server" />
    <asp:LinkButton id="OKBtn" runat="server" />
  </form>
</body>
</html>
