<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.HumanFire" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HumanFire</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script type="text/javascript">
    // 每位职员一行：日期框（FireDate_ID、PaDate_ID）改变时把所选日期放入该行的隐藏框
    function copyDate(box, hidden) { document.getElementById(hidden).value = document.getElementById(box).value; }
    function FireDate_Onchange(id) { copyDate("FireDate_" + id, "hdDate_" + id); }
    function PaDate_Onchange(id) { copyDate("PaDate_" + id, "hdPaDate_" + id); }
    // 管理部门的查找：组织单元树 OrgUnitTree 交回所选节点"名称~ID~代码~类别"，放入该行的 hdUnit_ 与 Unit 框。
    // 类别与原因的查找（showSelectTypeTree、showSelectReasonTree）打开的 F7 页不在源码中，不定义。
    var unitRow = null;
    function showSelectUnitTree(id) { unitRow = id; window.open("../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b"); }
    function f_setUnit(node) { var n = node.split("~"); document.getElementById("hdUnit_" + unitRow).value = n[1]; document.getElementById("Unit" + unitRow).value = n[0]; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Table id="mytable" runat="server" />
    <input type="hidden" id="ownerType" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <input type="hidden" id="hdEmpList" runat="server" />
    <input type="hidden" id="hdDate" runat="server" />
    <input type="hidden" id="hdDate1" runat="server" />
    <input type="hidden" id="hdSelectedOwnerIDs" runat="server" />
    <input type="hidden" id="InOtherProcess" runat="server" />
    <input type="hidden" id="process_Id" runat="server" />
    <asp:LinkButton id="lbCreate" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
