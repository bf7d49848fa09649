<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ApplicantAccessoryEdit" %>
<%@ Register TagPrefix="hr" Namespace="Kingdee.ERP.HRMS.WebControls" Assembly="Kingdee.ERP.HRMS.WebControls" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ApplicantAccessoryEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Table id="tbInfo" runat="server" />
    <asp:LinkButton id="lbAdd" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" Text="删除" />
    <asp:LinkButton id="lbModify" runat="server" Text="修改" />
    <hr:OrganizationalMultiInputShowControl id="MultiViewerControl" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <input type="hidden" id="PageRtnValue" runat="server" />
    <input type="hidden" id="flag" runat="server" />
    <a href="AccessoryUpload.aspx?Mode=Add" target="_blank">上传附件</a>
  </form>
</body>
</html>
