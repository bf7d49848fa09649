<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.APBaseFunction" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>APBaseFunction</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbnSave" runat="server" />
    <asp:TextBox id="txtBaseFuction" runat="server" />
    <asp:Label id="lblUpdateDate" runat="server" />
    <input type="hidden" id="hdSelfName" runat="server" />
    <input type="hidden" id="hdSelfUnitId" runat="server" />
    <input type="hidden" id="hdSelfUnitName" runat="server" />
    <input type="hidden" id="hdSelfPositionId" runat="server" />
    <input type="hidden" id="hdSelfPositionName" runat="server" />
    <input type="hidden" id="hdSelfEnterDate" runat="server" />
    <input type="hidden" id="hdDirectSuperiorId" runat="server" />
    <input type="hidden" id="hdDirectSuperiorName" runat="server" />
  </form>
</body>
</html>
