<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ApplicantMultInputEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ApplicantMultInputEdit</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_sure_1" runat="server" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:LinkButton id="lbsave" runat="server" />
    <hr:OrganizationalSingletonInputControl id="singletoninput" runat="server" />
    <asp:CheckBox id="continueflag" runat="server" />
    <asp:Label id="SuccessMsg" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <uc1:framebase id="MyFrame1" runat="server" />
    <input type="hidden" id="happlicantid" runat="server" />
    <input type="hidden" id="htableid" runat="server" />
  </form>
</body>
</html>
