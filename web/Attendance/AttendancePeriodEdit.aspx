<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.AttendancePeriodEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendancePeriodEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="__doPostBack('LinkButton1', ''); return false;" />
    <asp:TextBox id="txtNum" runat="server" />
    <asp:TextBox id="txtType" runat="server" />
    <input type="hidden" id="hdStartDate" runat="server" />
    <input type="hidden" id="hdEndDate" runat="server" />
    <asp:Label id="lbShowText" runat="server" />
    <input type="hidden" id="status" runat="server" />
    <input type="hidden" id="periodid" runat="server" />
    <asp:LinkButton id="LinkButton1" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    开始日期 <input type="date" onchange="hdStartDate.value = this.value" /> 结束日期 <input type="date" onchange="hdEndDate.value = this.value" />
  </form>
</body>
</html>
