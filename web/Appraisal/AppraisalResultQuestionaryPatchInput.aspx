<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalResult_Questionary_PatchInput" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalResult_Questionary_PatchInput</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="OKBtn" runat="server" />
    <asp:Label id="lbError" runat="server" />
    <input type="hidden" id="itemid" runat="server" />
    <asp:TextBox id="txtTop" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
