<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.InfoBatchSearch" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>InfoBatchSearch</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnSure" runat="server" />
    <erp:KDErpButton id="btn_reinstall_1" runat="server" />
    <asp:LinkButton id="lbsubmit" runat="server" />
    <asp:Literal id="ltBuildCon" runat="server" />
    <input type="hidden" id="constr" runat="server" />
    <input type="hidden" id="hdtbfds" runat="server" />
    <asp:LinkButton id="lbselectTable" runat="server" />
    <a href="javascript:window.open('SelectDataTable.aspx')">选择数据表</a>
    <script type="text/javascript">
      // 选择数据表：SelectDataTable 交回"表ID,…|字段ID,…"，按它重列条件
      function f_setTables(value) { document.getElementById("hdtbfds").value = value; __doPostBack("lbselectTable", ""); }
    </script>

    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
