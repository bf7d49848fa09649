<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.SetAttendanceItemNotToDisplay" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SetAttendanceItemNotToDisplay</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Table id="myTable" runat="server" />
    <asp:Button id="Button1" runat="server" />
    <asp:LinkButton id="lb_save" runat="server" />
    <asp:Table id="TableHeader" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
