<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.ContractOfEmployeesEdit" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ContractOfEmployeesEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <asp:LinkButton id="lbSelectEmp" runat="server" />
    <a href="javascript:window.open('ContractRenewal_Batch.aspx')">批量延期</a>

    <input type="hidden" id="hdEmpIDs" runat="server" />
  </form>
</body>
</html>
