<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CydaLix.CydaLixDesigner" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CydaLixDesigner</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <input type="hidden" id="hdReportId" runat="server" />
    <input type="hidden" id="hdIsDefault" runat="server" />
  </form>
</body>
</html>
