<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SolutionCreate_Step4" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SolutionCreate_Step4</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_last_1" runat="server" />
    <erp:KDErpButton id="btn_save_1" runat="server" />
    <input type="hidden" id="hdShareInfo" runat="server" />
    <input type="hidden" id="hdAppraiseMethod" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
    <a href="SolutionCreate_Step3.aspx">上一步</a>
  </form>
</body>
</html>
