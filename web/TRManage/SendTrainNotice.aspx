<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.SendTrainNotice" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SendTrainNotice</title>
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
    <asp:Label id="lblStatus" runat="server" />
    <erp:KDErpButton id="imgBtnOk" runat="server" />
    <asp:ListBox id="lbEmpSelected" runat="server" />
    <script><asp:Literal id="ltScript" runat="server" /></script>
    <input type="hidden" id="hdRefresh" runat="server" />
  </form>
</body>
</html>
