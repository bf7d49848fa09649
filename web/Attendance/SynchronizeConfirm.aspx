<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.SynchronizeConfirm" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SynchronizeConfirm</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:LinkButton id="lbSaveSolution" runat="server" />
    <asp:LinkButton id="lbDeleteSolution" runat="server" />
    <asp:TextBox id="solutionName" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <script><asp:Literal id="returnMessage" runat="server" /></script>
    <script><asp:Literal id="ltscript1" runat="server" /></script>
    <script><asp:Literal id="ltscript2" runat="server" /></script>
    <script><asp:Literal id="ltscript3" runat="server" /></script>
    <asp:Label id="message" runat="server" />
    <asp:Literal id="title" runat="server" />
    <asp:Table id="MainTable" runat="server" />
    <asp:Table id="SqlCondition" runat="server" />
    <asp:DropDownList id="list" runat="server" AutoPostBack="true" />
  </form>
</body>
</html>
