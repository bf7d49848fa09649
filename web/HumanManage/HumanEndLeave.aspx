<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.HumanEndLeave" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HumanEndLeave</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdStartDate" runat="server" />
    <input type="hidden" id="hdStopDate" runat="server" />
    <input type="hidden" id="hdIsSelectChange" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:LinkButton id="lbSearch" runat="server" />
    <asp:Literal id="message" runat="server" />
    <asp:Table id="Table" runat="server" />
  </form>
</body>
</html>
