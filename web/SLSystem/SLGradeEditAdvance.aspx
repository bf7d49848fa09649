<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLGradeEditAdvance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLGradeEditAdvance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtDept" runat="server" />
    <asp:TextBox id="txtCompany" runat="server" />
    <asp:TextBox id="txtjob" runat="server" />
    <asp:CheckBox id="ckb1" runat="server" />
    <asp:CheckBox id="ckb2" runat="server" />
    <asp:CheckBox id="ckb3" runat="server" />
    <asp:CheckBox id="ckb4" runat="server" />
    <asp:CheckBox id="ckb5" runat="server" />
    <asp:TextBox id="txtGradeVerName" runat="server" />
    <input type="hidden" id="unitcode" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="schemeid" runat="server" />
    <input type="hidden" id="jobid" runat="server" />
    <input type="hidden" id="GradeVerGUID" runat="server" />
  </form>
</body>
</html>
