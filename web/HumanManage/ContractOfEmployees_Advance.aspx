<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ContractOfEmployees_Advance" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractOfEmployees_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtUnitName" runat="server" />
    <input type="hidden" id="hdUnitId" runat="server" />
    <asp:TextBox id="txtEmpType" runat="server" />
    <input type="hidden" id="hdEmpType" runat="server" />
    <asp:TextBox id="txtContractName" runat="server" />
    <input type="hidden" id="hdContractId" runat="server" />
    <asp:TextBox id="txtEmpName" runat="server" />
    <input type="hidden" id="hdEmployeeId" runat="server" />
    <input type="hidden" id="hdEndDate" runat="server" />
    <input type="hidden" id="hdSignDate" runat="server" />
    <input type="hidden" id="hdExpirationDate" runat="server" />
    <erp:KDDropDownList id="kddlServiceTime" runat="server" />
    <erp:KDDropDownList id="kddlTimeCompare" runat="server" />
    <erp:KDDropDownList id="kdddlSignDateCompare" runat="server" />
    <erp:KDDropDownList id="kdddlExpirationDateCompare" runat="server" />
    <erp:KDUpDown id="kudTimeValue" runat="server" />
  </form>
</body>
</html>
