<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ContractOfEmployeesManage_Advance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractOfEmployeesManage_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdDate" runat="server" />
    <input type="hidden" id="hdDate1" runat="server" />
    <input type="hidden" id="hdempid" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <asp:TextBox id="txtContractName" runat="server" />
    <asp:DropDownList id="contractName" runat="server" />
    <asp:DropDownList id="category" runat="server" AutoPostBack="true" />
    <asp:CheckBox id="chooseContract" runat="server" />
  </form>
</body>
</html>
