<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.VocationSet" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>VocationSet</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Table id="myTable" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" Text="保存" />
    <asp:LinkButton id="lbCaculator" runat="server" />
    <input type="hidden" id="hdSavePos" runat="server" />
    <input type="hidden" id="hdCaculator" runat="server" />
    <input type="hidden" id="hdSelectAll" runat="server" />
    <input type="hidden" id="hdChangeInputString" runat="server" />
    <script>function saveChangeInput(input) { hdChangeInputString.value += (hdChangeInputString.value == '' ? '' : '$') + input.id + '~' + input.value; }</script>
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <a href="Attendance/AttendanceCalculator.aspx?IsVocationCaculator=true" target="_blank">计算器</a>
  </form>
</body>
</html>
