<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.ATSManage.ATSFlowHelp" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ATSFlowHelp</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Label id="lblHolidayDescription" runat="server" />
    <asp:Label id="lblTripDescription" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
