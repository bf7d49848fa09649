<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OutOfPositionManage.DimissionEmployeeManagement_Advance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>DimissionEmployeeManagement_Advance</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdStartDate" runat="server" />
    <input type="hidden" id="hdStopDate" runat="server" />
    <asp:RadioButton id="rbnTempDeptName" runat="server" GroupName="dept" />
    <asp:RadioButton id="rbnDeptName" runat="server" GroupName="dept" />
    <asp:TextBox id="txtTempDeptName" runat="server" />
    <asp:TextBox id="txtDeptName" runat="server" />
    <input type="hidden" id="unitcodes" runat="server" />
    离职日期 <kdweb:DatePicker id="dpStartDate" for="hdStartDate"></kdweb:DatePicker> 至 <kdweb:DatePicker id="dpStopDate" for="hdStopDate"></kdweb:DatePicker>
    <asp:Literal id="ltscript" runat="server" />
    <script type="text/javascript">
      // 报表过滤页取本页的高级条件（推断），本页按 SchemaId 读回的格式："按挂靠部门~组织单元代码~挂靠部门名~按部门名~部门名~开始日期~结束日期"
      function GetHighLevels() {
        var v = function (id) { return document.getElementById(id).value; };
        var c = function (id) { return document.getElementById(id).checked; };
        return [c('rbnTempDeptName'), v('unitcodes'), v('txtTempDeptName'), c('rbnDeptName'), v('txtDeptName'), v('hdStartDate'), v('hdStopDate')].join('~');
      }
    </script>
  </form>
</body>
</html>
