<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ProcessControl_QSendAgain" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ProcessControl_QSendAgain</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdUserSelectedItems" runat="server" />
    <input type="hidden" id="hdSeletedItems" runat="server" />
    <asp:LinkButton id="lkbUpdate" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDTreeView id="trvActor" runat="server" />
  </form>
</body>
</html>
