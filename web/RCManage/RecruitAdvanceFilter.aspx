<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.RecruitAdvanceFilter" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RecruitAdvanceFilter</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdType" runat="server" />
    <asp:TextBox id="txtActivity" runat="server" />
    <asp:TextBox id="txtPlan" runat="server" />
    <asp:TextBox id="txtPos" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <asp:TextBox id="txtJobType" runat="server" />
    <asp:TextBox id="txtJob" runat="server" />
    <input type="hidden" id="hdDate1" runat="server" />
    <input type="hidden" id="hdDate2" runat="server" />
    <input type="checkbox" id="chkPlan" runat="server" />
    <input type="checkbox" id="chkActivity" runat="server" />
    <input type="hidden" id="hdPosId" runat="server" />
    <input type="hidden" id="hdJobId" runat="server" />
    <input type="hidden" id="hdJobTypeId" runat="server" />
    <input type="hidden" id="hdUnitId" runat="server" />
    <input type="hidden" id="hdPosUnitOption" runat="server" />
    <input type="checkbox" id="chkUnit" runat="server" />
    <input type="checkbox" id="chkJob" runat="server" />
    <input type="checkbox" id="chkJobType" runat="server" />
    <input type="hidden" id="hdPlanId" runat="server" />
    <input type="hidden" id="hdActivityId" runat="server" />
    <input type="checkbox" id="chkStatus0" runat="server" />
    <input type="checkbox" id="chkStatus1" runat="server" />
    <input type="checkbox" id="chkStatus2" runat="server" />
    <input type="checkbox" id="chkStatus3" runat="server" />
    <input type="checkbox" id="chkStatus4" runat="server" />
    <input type="checkbox" id="chkStatus5" runat="server" />
    <input type="checkbox" id="chkStatus6" runat="server" />
    <input type="checkbox" id="chkStatus7" runat="server" />
    <input type="checkbox" id="chkStatus8" runat="server" />
    <input type="checkbox" id="chkStatus9" runat="server" />
    <input type="checkbox" id="chkStatus10" runat="server" />
    <input type="checkbox" id="chkStatus11" runat="server" />
    <asp:DropDownList id="ddlTimeType" runat="server" />
    <asp:DropDownList id="ddlPhaseType" runat="server" />
    <a href="#" onclick="open('ChoosePlanActivity.aspx')">招聘计划</a>
    <a href="#" onclick="open('ChoosePlanActivity.aspx?activity=activity&amp;planid=' + hdPlanId.value)">招聘活动</a>
  </form>
</body>
</html>
