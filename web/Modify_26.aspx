<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.ModifyAttendanceRecord" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ModifyAttendanceRecord</title>
  <script src="BehaviorLibrary/behaviors.js"></script>
  <script src="js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Table id="myTable" runat="server" />
    <asp:TextBox id="txtEmpName" runat="server" />
    <% if (Mode == "add") { %><img src="images/lookup.gif" alt="选择职员" onclick="F7Open('employee', false, 'f_setEmployee', '<%= RangesCode %>');" /><% } %>
    <asp:TextBox id="txtCompany" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <asp:TextBox id="txtpostion" runat="server" />
    <input type="hidden" id="hdStartDate" runat="server" />
    <input type="hidden" id="hdStopDate" runat="server" />
    <input type="hidden" id="hdEmpID" runat="server" />
    开始日期 <kdweb:DatePicker id="dpStartDate" for="hdStartDate"></kdweb:DatePicker> 结束日期 <kdweb:DatePicker id="dpStopDate" for="hdStopDate"></kdweb:DatePicker>
    <asp:LinkButton id="lbSave" runat="server" Text="保存" />
    <script type="text/javascript">
      // 新增：员工 F7（单选，本页的 RangesCode 内）交回的职员 ID 放入 hdEmpID，姓名放入 txtEmpName，再回发：页面列出其公司、部门、职位和考勤项目
      function f_setEmployee(ids, names) {
        document.getElementById("hdEmpID").value = ids[0];
        document.getElementById("txtEmpName").value = names[0];
        document.forms[0].submit();
      }
      // 日期型考勤项目：代码写的日期框 DatePicker_字段 改变时填入其 hdDate_字段
      function hdDate_Onchange(id) { document.getElementById(id).value = document.getElementById(id.replace(/^hdDate_/, "DatePicker_")).value; }
    </script>
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
