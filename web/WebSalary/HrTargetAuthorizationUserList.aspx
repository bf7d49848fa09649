<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.WebSalary.HrTargetAuthorizationUserList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HrTargetAuthorizationUserList</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="EmployeeName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="JobName" />
        <asp:TemplateColumn><ItemTemplate><input type="checkbox" name="chkUser" value="<%# Eval("EM_ID") %>" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="txtEmployeesIDs" runat="server" />
    <input type="hidden" id="txtDeletedEmployeesIDs" runat="server" />
    <asp:LinkButton id="lbAddUser" runat="server" />
    <asp:LinkButton id="lbDeleteUser" runat="server" />
    <erp:KDErpButton id="btnAddUser" runat="server" OnClientClick="f_selectUsers(); return false;" />
    <erp:KDErpButton id="btnDeleteUser" runat="server" OnClientClick="var ids = f_checked('chkUser'); if (ids != '') { document.getElementById('txtDeletedEmployeesIDs').value = ids; __doPostBack('lbDeleteUser', ''); } return false;" />
    <script type="text/javascript">
      // 勾选的授权用户（职员 ID）以逗号连接
      // 新增：员工 F7（多选，本页的 RangesCode 内）交回的职员 ID 以 "|" 连接放入 txtEmployeesIDs，由 lbAddUser 逐个授权
      function f_selectUsers() { F7Open("employee", true, "f_addUsers", "<%= RangesCode %>"); }
      function f_addUsers(ids, names) { document.getElementById("txtEmployeesIDs").value = ids.join("|"); __doPostBack("lbAddUser", ""); }
      function f_checked(name) { var ids = [], boxes = document.getElementsByName(name); for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value); return ids.join(","); }
    </script>
    <script>var itemid = ''; document.onclick = function (e) { itemid = e.target.getAttribute('itemid') || itemid; };</script>
    <a href="#" onclick="window.open('HrTargetAuthorizationSchema.aspx?EM_ID=' + itemid, 'frmright')">授权方案</a>
    <a href="#" onclick="window.open('../SysManage/HrTargetUserAuthorized_Main.aspx?EM_ID=' + itemid, 'frmright')">授权</a>
  </form>
</body>
</html>
