<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysSetting.EmployeeTableInfoMultiEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeTableInfoMultiEdit</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_sure_1" runat="server" OnClientClick="__doPostBack('lbsave', ''); return false;" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" OnClientClick="window.close(); return false;" />
    <asp:LinkButton id="lbsave" runat="server" />
    <hr:OrganizationalSingletonInputControl id="singletoninput" runat="server" />
    <asp:CheckBox id="continueflag" runat="server" />
    <asp:Label id="SuccessMsg" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdBeginDate" runat="server" />
    <input type="hidden" id="hdPositionId" runat="server" />
    <input type="hidden" id="hdOldBeginDate" runat="server" />
    <input type="hidden" id="hdIsPositionSetting" runat="server" />
    <input type="hidden" id="hdIsUnitCount" runat="server" />
    <input type="hidden" id="hdSalarySyn" runat="server" />
    <input type="hidden" id="jobGradeID" runat="server" />
  </form>
</body>
</html>
