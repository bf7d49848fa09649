<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.HumanLeave" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HumanLeave</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script type="text/javascript">
    // 每行：开始、结束日期框（以职员 ID 命名）改变时把所选日期放入该行（序号）的 hdBeginDate_、hdEndDate_
    function beginDate_Onchange(index) { document.getElementById("hdBeginDate_" + index).value = window.event.target.value; }
    function endDate_Onchange(index) { document.getElementById("hdEndDate_" + index).value = window.event.target.value; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbnInit" runat="server" />
    <asp:LinkButton id="lbnSave" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <input type="hidden" id="xmlData" runat="server" />
    <input type="hidden" id="empIds" runat="server" />
    <input type="hidden" id="selectedValues" runat="server" />
    <asp:Table id="myTable" runat="server" />
    <asp:Literal id="ltScript" runat="server" />
  </form>
</body>
</html>
