<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.EmployeeList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lb_emp" runat="server" />
    <input type="hidden" id="rightID" runat="server" />
    <input type="hidden" id="typeName" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="account" />
        <asp:BoundColumn DataField="empName" />
        <asp:BoundColumn DataField="PosName" />
        <asp:BoundColumn DataField="fullname" />
      </Columns>
    </kd:KDGrid>
  </form>
  <script type="text/javascript">
    // Opened by 所有权限's tree with the right (rightID) and its level (typeName): they go into the hidden fields that the
    // list's query (lb_emp) reads, once.
    (function () {
      var q = {}, p = location.search.replace(/^\?/, "").split("&");
      for (var i = 0; i < p.length; i++) { var kv = p[i].split("="); if (kv[0]) q[kv[0]] = decodeURIComponent(kv[1] || ""); }
      if (q.rightID && document.getElementById("rightID").value != q.rightID) {
        document.getElementById("rightID").value = q.rightID;
        document.getElementById("typeName").value = q.typeName || "";
        __doPostBack("lb_emp", "");
      }
    })();
  </script>
</body>
</html>
