<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ApplicantMultInputViewer" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ApplicantMultInputViewer</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Table id="tbInfo" runat="server" />
    <asp:LinkButton id="lbAdd" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:LinkButton id="lbModify" runat="server" />
    <asp:Literal id="ltTitle" runat="server" />
    <hr:OrganizationalMultiInputShowControl id="MultiViewerControl" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
