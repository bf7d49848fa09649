<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalResult_Objective_PatchInput" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalResult_Objective_PatchInput</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:Label id="lbError" runat="server" />
    <input type="hidden" id="projectId" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtTop" runat="server" />
  </form>
</body>
</html>
