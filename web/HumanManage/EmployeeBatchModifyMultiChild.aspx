<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeBatchModifyMultiChild" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeBatchModifyMultiChild</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <hr:OrganizationalMultiInputControl id="multiviewer" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:LinkButton id="lbModify" runat="server" />
    <asp:LinkButton id="lbAdd" runat="server" />
    <input type="hidden" id="hdSalarySyn" runat="server" />
  </form>
</body>
</html>
