<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.InterviewPenScoreInput" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>InterviewPenScoreInput</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDXGrid id="KDXGrid1" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <input type="hidden" id="hids" runat="server" />
    <input type="hidden" id="hscores" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
