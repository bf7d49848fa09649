<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionPlan_Run" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionPlan_Run</title>
  <script type="text/javascript">
    // 确定 asks before the plan starts (推断 text).
    function f_confirm() { if (!confirm("是否启动人力规划？") && window.event) window.event.preventDefault(); }
    // The principal posts with no employee, which stop the start (负责人空缺的职位).
    function showPosList() { window.open("ListPosWithNoMember.aspx"); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgHightLevel" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
</body>
</html>
