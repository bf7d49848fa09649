<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MutliModifyAttendanceRecord" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MutliModifyAttendanceRecord</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="hdSelectAll" runat="server" />
    <input type="hidden" id="hdEmpIDs" runat="server" />
    <input type="hidden" id="hdRecordIDs" runat="server" />
    <input type="hidden" id="hdCaculator" runat="server" />
    <input type="hidden" id="hdSavePos" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:LinkButton id="lbCaculator" runat="server" />
    <a href="Attendance/AttendanceCalculator.aspx" target="_blank">计算器</a>
  </form>
</body>
</html>
