<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.AttendancePeriodSetEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AttendancePeriodSetEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="__doPostBack('LinkButton2', ''); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="txtStep" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtNum" />
    <asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="ddlType" />
    <asp:RequiredFieldValidator id="validRuleName" runat="server" ControlToValidate="txtName" />
    <asp:RangeValidator id="Rangevalidator1" runat="server" ControlToValidate="txtStep" MinimumValue="1" MaximumValue="999999999" Type="Integer" />
    <asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="txtStep" Operator="DataTypeCheck" Type="Integer" />
    <asp:TextBox id="txtNum" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtStep" runat="server" />
    <asp:TextBox id="txtComment" runat="server" />
    <input type="hidden" id="hdStartDate" runat="server" />
    <input type="hidden" id="hdEndDate" runat="server" />
    <asp:DropDownList id="ddlType" runat="server" />
    <asp:Label id="lbShowText" runat="server" />
    <input type="hidden" id="status" runat="server" />
    <input type="hidden" id="periodid" runat="server" />
    <asp:LinkButton id="LinkButton2" runat="server" />
    开始日期 <input type="date" onchange="hdStartDate.value = this.value" /> 结束日期 <input type="date" onchange="hdEndDate.value = this.value" />
  </form>
</body>
</html>
