<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.HumanRankChange" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HumanRankChange</title>
  <script>
    // A row's picked date goes into its hidden field (GetDateCell: "<field>_<row>" into "hd<field>_<row>").
    function SetDate(field, num) { document.getElementById('hd' + field + '_' + num).value = document.getElementById(field + '_' + num).value; }
    function ApplicationDate_Onchange(num) { SetDate('ApplicationDate', num); }
    function ValidDate_Onchange(num) { SetDate('ValidDate', num); }
    function PAEffectiveDate_Onchange(num) { SetDate('PAEffectiveDate', num); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="empIds" runat="server" />
    <asp:Table id="myTable" runat="server" />
    <asp:LinkButton id="lbnInit" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:LinkButton id="lbnSubmit" runat="server" />
    <asp:Literal id="ltScript" runat="server" />
  </form>
</body>
</html>
