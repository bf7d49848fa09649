<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeListPrintSelectUnit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeListPrintSelectUnit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgOk" runat="server" />
    <erp:KDErpButton id="imgCancel" runat="server" />
    <erp:KDErpButton id="btn_recalculation_1" runat="server" />
    <input type="hidden" id="hdUnitCode" runat="server" />
    <input type="hidden" id="hdUnitID" runat="server" />
    <asp:TextBox id="UnitName" runat="server" />
    <asp:TextBox id="txtLastMonthTotal" runat="server" />
    <asp:TextBox id="txtThisMonthTotal" runat="server" />
    <asp:TextBox id="txtAddRate" runat="server" />
    <asp:TextBox id="txtRate" runat="server" />
    <asp:TextBox id="EmpolyeeName" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbAction" runat="server" />
    <asp:LinkButton id="lbRefreshData" runat="server" />
    <asp:LinkButton id="lbSelectDept" runat="server" />
  </form>
</body>
</html>
