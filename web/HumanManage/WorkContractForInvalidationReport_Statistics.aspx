<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.WorkContractForInvalidationReport_Statistics" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WorkContractForInvalidationReport_Statistics</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:CheckBox id="chkHistory" runat="server" />
  </form>
</body>
</html>
