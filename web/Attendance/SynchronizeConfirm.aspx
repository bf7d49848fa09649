<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.SynchronizeConfirm" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SynchronizeConfirm</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:LinkButton id="lbSaveSolution" runat="server" />
    <asp:LinkButton id="lbDeleteSolution" runat="server" />
    <asp:TextBox id="solutionName" runat="server" />
    <script type="text/javascript">
      // 开始、截止时间的日期框（代码写的 DatePicker_StartTime/StopTime）填入代码读的 hdDate_StartTime/StopTime
      function hdDate_Onchange(name) { document.getElementById("hdDate_" + name).value = document.getElementById("DatePicker_" + name).value; }
      // 方案中的日期（已在 hdDate_…中）显示在日期框里；日期框在页面载入后才生成
      function hdDate_SetValue(name) {
        window.addEventListener("load", function () {
          var m = /^(\d{4})[-\/.](\d{1,2})[-\/.](\d{1,2})/.exec(document.getElementById("hdDate_" + name).value);
          if (m) document.getElementById("DatePicker_" + name).value = m[1] + "-" + ("0" + m[2]).slice(-2) + "-" + ("0" + m[3]).slice(-2);
        });
      }
      // 双击名称框清空所选项（名称框 xxx_text，ID 在 xxx_value）
      function clearValues(id) { document.getElementById(id).value = ""; document.getElementById(id.replace(/_text$/, "_value")).value = ""; }
      // 组织单元：组织单元树交回"名称~ID~…"
      function showOrgTree() { window.open("../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b"); }
      function f_setUnit(node) { var n = node.split("~"); document.getElementById("orgname_text").value = n[0]; document.getElementById("orgname_value").value = n[1]; }
      // 姓名：员工 F7（单选，本页的 RangesCode 内）交回的职员 ID 放入 name_value（条件 EM_ID），姓名放入 name_text
      function showEmployeeTree() { F7Open("employee", false, "f_setEmployee", "<%= RangesCode %>"); }
      function f_setEmployee(ids, names) { document.getElementById("name_text").value = names[0]; document.getElementById("name_value").value = ids[0]; }
      // 职位：职位树的职位节点为"Position,名称,ID"
      function showPositionTree() { window.open("../OrganizationalManage/PositionTree.aspx"); }
      function f_setPosition(id, name) { document.getElementById("posname_text").value = name; document.getElementById("posname_value").value = id; }
    </script>
    <script src="../BehaviorLibrary/behaviors.js"></script>
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <script><asp:Literal id="returnMessage" runat="server" /></script>
    <script><asp:Literal id="ltscript1" runat="server" /></script>
    <script><asp:Literal id="ltscript2" runat="server" /></script>
    <script><asp:Literal id="ltscript3" runat="server" /></script>
    <asp:Label id="message" runat="server" />
    <asp:Literal id="title" runat="server" />
    <asp:Table id="MainTable" runat="server" />
    <asp:Table id="SqlCondition" runat="server" />
    <asp:DropDownList id="list" runat="server" AutoPostBack="true" />
  </form>
</body>
</html>
