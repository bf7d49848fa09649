<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.MarkView" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MarkView</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ExecutorID" />
        <asp:BoundColumn DataField="SundayInWeek" />
        <asp:BoundColumn DataField="Mark" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdDate" runat="server" />
    <input type="hidden" id="hdDate1" runat="server" />
    <asp:DropDownList id="drpEmp" runat="server" AutoPostBack="true" />
    <asp:DropDownList id="drpPeriod" runat="server" AutoPostBack="true" />
    <asp:LinkButton id="lbAllSelect" runat="server" />
    <asp:Label id="lbAverage_mark" runat="server" />
    <input type="hidden" id="isOver" runat="server" />
    <input type="hidden" id="isNoSolution" runat="server" />
    <input type="hidden" id="isNoPeriod" runat="server" />
    <input type="hidden" id="CurEmpID" runat="server" />
    <input type="hidden" id="BackTime" runat="server" />
    <input type="hidden" id="selectedid" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <asp:LinkButton id="lbSingelSelect" runat="server" />
    <asp:LinkButton id="lbTimeChange" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
  </form>
</body>
</html>
