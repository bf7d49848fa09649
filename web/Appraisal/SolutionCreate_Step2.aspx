<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SolutionCreate_Step2" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SolutionCreate_Step2</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_last_1" runat="server" />
    <erp:KDErpButton id="btn_next_1" runat="server" />
    <a href="SolutionCreate.aspx">上一步</a>
    <a href="SolutionCreate_Step3.aspx">下一步</a>
  </form>
</body>
</html>
