<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.SystemSettingPositionPlan" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SystemSettingPositionPlan</title>
  <script type="text/javascript">
    // The principal posts with no employee, which stop the start (负责人空缺的职位).
    function showPosList() { window.open("../OrganizationalManage/ListPosWithNoMember.aspx"); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="radio" id="ckbSeparate" name="PlanMode" runat="server" />
    <asp:LinkButton id="lbsave" runat="server" />
    <asp:LinkButton id="lbnStartPlan" runat="server" />
    <asp:LinkButton id="lbnClosePlan" runat="server" />
    <asp:LinkButton id="lbnResetPlan" runat="server" />
    <input type="radio" id="ckbCentralize" name="PlanMode" runat="server" />
    <input type="hidden" id="manageType" runat="server" />
    <input type="hidden" id="planEnableStatus" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
