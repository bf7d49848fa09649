<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.PaperPreview" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PaperPreview</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Table id="tbContent" runat="server" />
    <asp:Label id="lbTitle" runat="server" />
    <input type="hidden" id="pid" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
