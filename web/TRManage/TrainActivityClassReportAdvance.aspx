<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivityClassReportAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityClassReportAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtTrainActivity" runat="server" />
    <asp:TextBox id="txtTrainClass" runat="server" />
    <asp:TextBox id="txtClassType" runat="server" />
    <asp:TextBox id="txtTrainType" runat="server" />
    <input type="hidden" id="hdClassTypeId" runat="server" />
    <input type="hidden" id="hdTrainTypeId" runat="server" />
    <input type="hidden" id="hdradio" runat="server" />
    <input type="hidden" id="hdActivityIds" runat="server" />
    <input type="hidden" id="hdClassIds" runat="server" />
  </form>
</body>
</html>
