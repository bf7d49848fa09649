<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainChannelTeacherReportAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainChannelTeacherReportAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtTrainChannel" runat="server" />
    <asp:TextBox id="txtTrainTeacher" runat="server" />
    <input type="hidden" id="hdradio" runat="server" />
    <input type="hidden" id="hdChannelIds" runat="server" />
    <input type="hidden" id="hdTeacherIds" runat="server" />
  </form>
</body>
</html>
