<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainNoteReportAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainNoteReportAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtUnitName" runat="server" />
    <asp:TextBox id="txtPositionName" runat="server" />
    <asp:TextBox id="txtEmployeeName" runat="server" />
    <asp:TextBox id="txtTrainActivity" runat="server" />
    <asp:TextBox id="txtTrainClass" runat="server" />
    <asp:TextBox id="txtCourseCategory" runat="server" />
    <asp:TextBox id="txtClassType" runat="server" />
    <asp:TextBox id="txtTrainType" runat="server" />
    <input type="hidden" id="hdClassTypeId" runat="server" />
    <input type="hidden" id="hdTrainTypeId" runat="server" />
    <input type="hidden" id="hdStartDate" runat="server" />
    <input type="hidden" id="hdStopDate" runat="server" />
    <input type="hidden" id="hdradio" runat="server" />
    <input type="hidden" id="hdUnitIds" runat="server" />
    <input type="hidden" id="hdPositionIds" runat="server" />
    <input type="hidden" id="hdEmployeeIds" runat="server" />
    <input type="hidden" id="hdActivityIds" runat="server" />
    <input type="hidden" id="hdClassIds" runat="server" />
    <input type="hidden" id="hdClassCategoryId" runat="server" />
  </form>
</body>
</html>
