<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.RCManage.InterviewSetPage" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>InterviewSetPage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="InterViewPersonId1" runat="server" />
    <input type="hidden" id="InterViewPersonId2" runat="server" />
    <input type="hidden" id="InterViewPersonId3" runat="server" />
    <input type="hidden" id="InterViewPersonId4" runat="server" />
    <input type="hidden" id="InterViewPersonId5" runat="server" />
    <input type="hidden" id="InterViewPersonId6" runat="server" />
    <input type="hidden" id="InterViewPersonId7" runat="server" />
    <input type="hidden" id="InterViewPersonId8" runat="server" />
    <input type="hidden" id="InterViewPersonId9" runat="server" />
    <input type="hidden" id="InterViewPersonId10" runat="server" />
    <input type="hidden" id="InterViewTime1" runat="server" />
    <input type="hidden" id="InterViewTime2" runat="server" />
    <input type="hidden" id="InterViewTime3" runat="server" />
    <input type="hidden" id="InterViewTime4" runat="server" />
    <input type="hidden" id="InterViewTime5" runat="server" />
    <input type="hidden" id="InterViewTime6" runat="server" />
    <input type="hidden" id="InterViewTime7" runat="server" />
    <input type="hidden" id="InterViewTime8" runat="server" />
    <input type="hidden" id="InterViewTime9" runat="server" />
    <input type="hidden" id="InterViewTime10" runat="server" />
    <input type="hidden" id="InterViewPlace1" runat="server" />
    <input type="hidden" id="InterViewPlace2" runat="server" />
    <input type="hidden" id="InterViewPlace3" runat="server" />
    <input type="hidden" id="InterViewPlace4" runat="server" />
    <input type="hidden" id="InterViewPlace5" runat="server" />
    <input type="hidden" id="InterViewPlace6" runat="server" />
    <input type="hidden" id="InterViewPlace7" runat="server" />
    <input type="hidden" id="InterViewPlace8" runat="server" />
    <input type="hidden" id="InterViewPlace9" runat="server" />
    <input type="hidden" id="InterViewPlace10" runat="server" />
    <input type="hidden" id="InterViewStartDate" runat="server" />
    <input type="hidden" id="InterViewCloseDate" runat="server" />
    <input type="hidden" id="InterViewPerson1" runat="server" />
    <input type="hidden" id="InterViewPerson2" runat="server" />
    <input type="hidden" id="InterViewPerson3" runat="server" />
    <input type="hidden" id="InterViewPerson4" runat="server" />
    <input type="hidden" id="InterViewPerson5" runat="server" />
    <input type="hidden" id="InterViewPerson6" runat="server" />
    <input type="hidden" id="InterViewPerson7" runat="server" />
    <input type="hidden" id="InterViewPerson8" runat="server" />
    <input type="hidden" id="InterViewPerson9" runat="server" />
    <input type="hidden" id="InterViewPerson10" runat="server" />
    <input type="hidden" id="InterViewTimeValue1" runat="server" />
    <input type="hidden" id="InterViewTimeValue2" runat="server" />
    <input type="hidden" id="InterViewTimeValue3" runat="server" />
    <input type="hidden" id="InterViewTimeValue4" runat="server" />
    <input type="hidden" id="InterViewTimeValue5" runat="server" />
    <input type="hidden" id="InterViewTimeValue6" runat="server" />
    <input type="hidden" id="InterViewTimeValue7" runat="server" />
    <input type="hidden" id="InterViewTimeValue8" runat="server" />
    <input type="hidden" id="InterViewTimeValue9" runat="server" />
    <input type="hidden" id="InterViewTimeValue10" runat="server" />
    <input type="hidden" id="IsReturn" runat="server" />
    <iframe src="<%= _viewSetupSubPageUrl %>"></iframe>
  </form>
</body>
</html>
