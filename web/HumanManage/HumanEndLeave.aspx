<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.HumanEndLeave" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HumanEndLeave</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script type="text/javascript">
    // 每行：开始、结束日期框（ltStartTime_行、ltStopTime_行）改变时把所选日期放入该行的 hdBeginDate_、hdEndDate_
    function startTime_Onchange(row) { document.getElementById("hdBeginDate_" + row).value = document.getElementById("ltStartTime_" + row).value; }
    function StopTime_Onchange(row) { document.getElementById("hdEndDate_" + row).value = document.getElementById("ltStopTime_" + row).value; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdStartDate" runat="server" />
    <a href="javascript:window.open('HumanEndLeaveSearch.aspx')">查询</a>
    <script type="text/javascript">
      // 查询：HumanEndLeaveSearch 交回起止日期，按它重列
      function f_search(begin, end) { document.getElementById("hdStartDate").value = begin; document.getElementById("hdStopDate").value = end; __doPostBack("lbSearch", ""); }
    </script>
    <input type="hidden" id="hdStopDate" runat="server" />
    <input type="hidden" id="hdIsSelectChange" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:LinkButton id="lbSearch" runat="server" />
    <script type="text/javascript"><asp:Literal id="message" runat="server" /></script>
    <asp:Table id="Table" runat="server" />
  </form>
</body>
</html>
