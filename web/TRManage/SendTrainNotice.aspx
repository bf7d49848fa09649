<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.SendTrainNotice" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SendTrainNotice</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtn2" runat="server" />
    <asp:ListBox id="lbDeptSelected" runat="server" />
    <asp:LinkButton id="lbDeptDel" runat="server" />
    <asp:LinkButton id="lbEmpDel" runat="server" />
    <asp:LinkButton id="lbEmpAdd" runat="server" />
    <asp:LinkButton id="lbUnitAdd" runat="server" />
    <input type="hidden" id="hdEmp" runat="server" />
    <input type="hidden" id="hdUnit" runat="server" />
    <a href="javascript:void window.open('../OrganizationalManage/OrgUnitTree.aspx?frameworkid=efd9de08-df92-48c9-9ad4-adfdbf66af2b')">增加接收部门</a>
    <script type="text/javascript">
      // 组织单元选择（OrgUnitTree 的确定，"名称~ID~编码"）交回的部门以"ID*名称"交给 lbUnitAdd，加入接收部门
      function f_setUnit(node) { var n = node.split("~"); document.getElementById("hdUnit").value = n[1] + "*" + n[0]; __doPostBack("lbUnitAdd", ""); }
    </script>
    <a href="#" onclick="F7Open('employee', true, 'f_setEmp'); return false;">增加接收人员</a>
    <script type="text/javascript">
      // 职员选择（F7 页 employee，多选）交回的职员以"ID*姓名"、"|"相连交给 lbEmpAdd，加入接收人员
      function f_setEmp(ids, names) {
        var v = [];
        for (var i = 0; i < ids.length; i++) v.push(ids[i] + "*" + names[i]);
        document.getElementById("hdEmp").value = v.join("|");
        __doPostBack("lbEmpAdd", "");
      }
    </script>
    <asp:Label id="lblStatus" runat="server" />
    <erp:KDErpButton id="imgBtnOk" runat="server" />
    <asp:ListBox id="lbEmpSelected" runat="server" />
    <script><asp:Literal id="ltScript" runat="server" /></script>
    <input type="hidden" id="hdRefresh" runat="server" />
  </form>
</body>
</html>
