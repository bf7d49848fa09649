<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysSetting.PropOrganizationalAttachInput" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PropOrganizationalAttachInput</title>
  <script src="../js/F7.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:LinkButton id="lbUpdate" runat="server" />
    <hr:OrganizationalSingletonInputControl id="unittableinputctrl" runat="server" />
  </form>
</body>
</html>
