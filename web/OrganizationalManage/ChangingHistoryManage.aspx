<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.ChangingHistoryManage" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ChangingHistoryManage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="ChangingHistoryFilter.aspx?Type=3" target="_blank">过滤</a>
    <iframe name="frmright" src="ChangingHistoryView.aspx"></iframe>
  </form>
</body>
</html>
