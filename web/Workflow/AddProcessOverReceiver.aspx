<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Workflow.AddProcessOverReceiver" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AddProcessOverReceiver</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="ImgButton_confirm" runat="server" OnClientClick="f_confirm(); return false;" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" OnClientClick="window.close(); return false;" />
    <asp:TextBox id="tx_Name" runat="server" /> <a href="#" onclick="f_select(); return false;">选择</a>
    <asp:DropDownList id="droplist_Condition" runat="server">
      <asp:ListItem Value="All" />
      <asp:ListItem Value="Agree" />
      <asp:ListItem Value="NotAgree" />
    </asp:DropDownList>
    <asp:DropDownList id="droplist_Class" runat="server">
      <asp:ListItem Value="position" />
      <asp:ListItem Value="employee" />
      <asp:ListItem Value="node" />
    </asp:DropDownList>
    <input type="checkbox" id="cb_continue" runat="server" />
    <input type="checkbox" id="cb_isCanViewBill" runat="server" />
    <input type="hidden" id="inp_ProcessID" runat="server" />
    <input type="hidden" id="obj_name" runat="server" />
    <input type="hidden" id="obj_receiverID" runat="server" />
    <input type="hidden" id="obj_receiverType" runat="server" />
    <input type="hidden" id="obj_condition" runat="server" />
    <script type="text/javascript"><asp:Literal id="message" runat="server" /></script>
    <input type="hidden" id="has_change" runat="server" />
    <asp:LinkButton id="lb_create" runat="server" />
    <script type="text/javascript">
      function v(id) { return document.getElementById(id).value; }
      // 抄送者类别改变时清空已选的抄送者
      function dropList_class_onchanged() { document.getElementById("tx_Name").value = ""; document.getElementById("obj_name").value = ""; document.getElementById("obj_receiverID").value = ""; }
      // 职位类别从职位树选（职位节点为"Position,名称,ID"），员工类别从员工 F7（单选，本页的 RangesCode 内）选；节点的选择页不在程序中
      function f_select() {
        if (v("droplist_Class") == "position") window.open("../OrganizationalManage/PositionTree.aspx");
        else if (v("droplist_Class") == "employee") F7Open("employee", false, "f_setEmployee", "<%= RangesCode %>");
      }
      function f_setPosition(id, name) { document.getElementById("tx_Name").value = name; document.getElementById("obj_name").value = name; document.getElementById("obj_receiverID").value = id; }
      function f_setEmployee(ids, names) { f_setPosition(ids[0], names[0]); }
      // 确定：所选抄送者、类别与条件交给 lb_create
      function f_confirm() {
        document.getElementById("obj_receiverType").value = v("droplist_Class");
        document.getElementById("obj_condition").value = v("droplist_Condition");
        __doPostBack("lb_create", "");
      }
    </script>
  </form>
</body>
</html>
