<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SolutionCreate" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SolutionCreate</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <erp:KDErpButton id="btn_next_1" runat="server" />
    <input type="hidden" id="hdNowDate" runat="server" />
    <input type="hidden" id="hdAppraiseMethod" runat="server" />
    <input type="hidden" id="interval" runat="server" />
    <input type="hidden" id="period_from" runat="server" />
    <input type="hidden" id="period_to" runat="server" />
    <input type="hidden" id="period_id" runat="server" />
    <input type="text" id="period_name" runat="server" />
    <asp:DropDownList id="ddlAppLevelList" runat="server" />
    <a href="SolutionCreate_Step2.aspx">下一步</a>
  </form>
</body>
</html>
