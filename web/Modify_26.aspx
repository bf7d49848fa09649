<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.ModifyAttendanceRecord" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ModifyAttendanceRecord</title>
  <script src="BehaviorLibrary/behaviors.js"></script>
  <script type="text/javascript">
    // 日期字段的日期框（DatePicker_字段）改变时把所选日期放入 hdDate_字段
    function hdDate_Onchange(hdId) { document.getElementById(hdId).value = document.getElementById("DatePicker_" + hdId.substring(7)).value; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Table id="myTable" runat="server" />
    <asp:TextBox id="txtEmpName" runat="server" />
    <asp:TextBox id="txtCompany" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <asp:TextBox id="txtpostion" runat="server" />
    <input type="hidden" id="hdStartDate" runat="server" />
    <input type="hidden" id="hdStopDate" runat="server" />
    <input type="hidden" id="hdEmpID" runat="server" />
    开始日期 <input type="date" onchange="hdStartDate.value = this.value" /> 结束日期 <input type="date" onchange="hdStopDate.value = this.value" />
    <asp:LinkButton id="lbSave" runat="server" Text="保存" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
