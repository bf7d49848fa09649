<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.CollectResultConvertPage" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CollectResultConvertPage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnSure" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
    <erp:KDErpButton id="btnClose" runat="server" />
    <asp:Label id="lbShowText" runat="server" />
    <asp:Label id="lbMsg" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:TextBox id="txtSolutionName" runat="server" />
    <asp:TextBox id="txtPeriodName" runat="server" />
    <asp:TextBox id="txtFormulaName" runat="server" />
    <input type="hidden" id="hdFormulaId" runat="server" />
    <a href="../FormulaManage/FormulaEditFrame.aspx?type=2&amp;id=<%= hdFormulaId.Value %>&amp;collectsolutionid=<%= Request["id"] %>" target="_blank">绩效等级转换公式</a>
  </form>
</body>
</html>
