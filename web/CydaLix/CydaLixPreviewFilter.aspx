<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CydaLix.CydaLixPreviewFilter" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CydaLixPreviewFilter</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnSave" runat="server" />
    <erp:KDErpButton id="btnSure" runat="server" />
    <erp:KDErpButton id="btn_reinstall_1" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="#" onclick="location.href = 'CydaLixDataInfo.aspx?Source=view&amp;' + location.search.substring(1)">确定</a>
  </form>
</body>
</html>
