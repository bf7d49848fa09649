<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.RefObjectiveScore" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RefObjectiveScore</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddlSolutions" runat="server" />
    <asp:TextBox id="txtGatherPeriodName" runat="server" />
    <asp:TextBox id="txtObjectName" runat="server" />
    <input type="hidden" id="hdGatherPeriodId" runat="server" />
    <input type="hidden" id="hdsolutionId" runat="server" />
    <input type="hidden" id="hdObjectid" runat="server" />
    <input type="hidden" id="hdperformerType" runat="server" />
    <asp:LinkButton id="lbSelectGatherPeriod" runat="server" />
    <a href="PerformerList.aspx?datatype=<%= Request["datatype"] %>&amp;examtype=<%= hdperformerType.Value %>&amp;gatherperiodid=<%= hdGatherPeriodId.Value %>&amp;solutionid=<%= hdsolutionId.Value %>" target="_blank">考核对象</a>
  </form>
</body>
</html>
