<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.SysManage.HumanAffairSetting" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HumanAffairSetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSave" runat="server" />
    <asp:CheckBox id="chkRedeployEditEmpInfo" runat="server" />
    <asp:CheckBox id="chkRedeployAdjustPay" runat="server" />
    <asp:CheckBox id="chkResignationEditEmpInfo" runat="server" />
    <asp:CheckBox id="chkResignationAdjustPay" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
