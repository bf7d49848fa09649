<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.HumanFire" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HumanFire</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
  <script src="../js/F7.js"></script>
  <script type="text/javascript">
    // 每位职员一行：日期框（FireDate_ID、PaDate_ID）改变时把所选日期放入该行的隐藏框
    function copyDate(box, hidden) { document.getElementById(hidden).value = document.getElementById(box).value; }
    function FireDate_Onchange(id) { copyDate("FireDate_" + id, "hdDate_" + id); }
    function PaDate_Onchange(id) { copyDate("PaDate_" + id, "hdPaDate_" + id); }
    // 管理部门的查找：组织单元树 OrgUnitTree 交回所选节点"名称~ID~代码~类别"，放入该行的 hdUnit_ 与 Unit 框。
    // 类别与原因的查找：F7 页列出离退类别（retiretype，Wf_biz_RetireType）与离职原因（dimissionreason，HM_EM_Code_DimmissionReason），
    // 确定时交回所选的一行，放入该行的隐藏框（hdselecttype_、hdReason_：ID）与文本框（txtselecttype、Reason：名称）。
    var f7Row = null;
    function showSelectTypeTree(id) { f7Row = ["hdselecttype_" + id, "txtselecttype" + id]; F7Open("retiretype", false, "f_setRowChoice"); }
    function showSelectReasonTree(id) { f7Row = ["hdReason_" + id, "Reason" + id]; F7Open("dimissionreason", false, "f_setRowChoice"); }
    function f_setRowChoice(ids, names) { document.getElementById(f7Row[0]).value = ids[0]; document.getElementById(f7Row[1]).value = names[0]; }
    // 选择职员：F7 页（employee，本页的权限范围）交回所选职员，其 ID 以逗号相连放入 hdEmpId，回发后每人一行。
    function f_setEmployees(ids) { document.getElementById("hdEmpId").value = ids.join(","); __doPostBack("lbCreate", ""); }
    var unitRow = null;
    function showSelectUnitTree(id) { unitRow = id; window.open("../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b"); }
    function f_setUnit(node) { var n = node.split("~"); document.getElementById("hdUnit_" + unitRow).value = n[1]; document.getElementById("Unit" + unitRow).value = n[0]; }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <a href="#" onclick="F7Open('employee', true, 'f_setEmployees', '<%= RangesCode %>'); return false;">选择职员</a>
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
