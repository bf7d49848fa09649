<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.BatchAppraiseIFrame" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BatchAppraiseIFrame</title>
</head>
<body>
  <form id="Form1" runat="server">
    <%= errorInfo %>
    <table><%= clientHtml %></table>
    <input type="hidden" id="procinstid" runat="server" />
    <input type="hidden" id="singelpersonid" runat="server" />
    <input type="hidden" id="singelprocinstid" runat="server" />
    <input type="hidden" id="positionid" runat="server" />
    <input type="hidden" id="objnum" runat="server" />
    <input type="hidden" id="empnum" runat="server" />
    <input type="hidden" id="inputtype" runat="server" />
    <input type="hidden" id="empids" runat="server" />
    <input type="hidden" id="empnames" runat="server" />
    <input type="hidden" id="procinstidarray" runat="server" />
    <input type="hidden" id="actinstidarray" runat="server" />
    <input type="hidden" id="objectiveweighttype" runat="server" />
    <input type="hidden" id="groupid" runat="server" />
    <input type="hidden" id="checkednamestr" runat="server" />
    <input type="hidden" id="hdCurrentActorId" runat="server" />
    <input type="hidden" id="hdActivityIndex" runat="server" />
    <input type="hidden" id="hddefaultempname" runat="server" />
    <input type="hidden" id="hddefaultunitname" runat="server" />
    <input type="hidden" id="hddefaultfullunitname" runat="server" />
    <input type="hidden" id="hdbackempname" runat="server" />
    <input type="hidden" id="hdIsShowCloseMsg" runat="server" />
    <input type="hidden" id="hdAllPerformerId" runat="server" />
    <input type="hidden" id="hdPoint_LevelInfo" runat="server" />
    <input type="hidden" id="msgid" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
