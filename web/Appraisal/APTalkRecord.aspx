<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.APTalkRecord" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>APTalkRecord</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <table id="tbTalkRecord" runat="server"><tr><td></td></tr></table>
    <input type="hidden" id="hdSelfSign" runat="server" />
    <input type="hidden" id="hdSeniorSign" runat="server" />
    <input type="hidden" id="hdshortComing" runat="server" />
    <input type="hidden" id="hdMeasure" runat="server" />
    <input type="hidden" id="hdSupport" runat="server" />
    <input type="hidden" id="hdRemark" runat="server" />
    <input type="hidden" id="hdEmployeeCode" runat="server" />
    <input type="hidden" id="hdEmployeeJob" runat="server" />
    <input type="hidden" id="hdSuperiorPosition" runat="server" />
    <asp:LinkButton id="lbnSave" runat="server" />
  </form>
</body>
</html>
