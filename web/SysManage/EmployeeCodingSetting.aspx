<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.EmployeeCodingSetting" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeCodingSetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbSetUseGen" runat="server" />
    <asp:LinkButton id="lbGenerate" runat="server" />
    <span id="FONT1" runat="server"></span>
    <asp:Table id="Table1" runat="server">
      <asp:TableRow><asp:TableCell /><asp:TableCell /></asp:TableRow>
      <asp:TableRow><asp:TableCell /><asp:TableCell /></asp:TableRow>
      <asp:TableRow><asp:TableCell /><asp:TableCell /></asp:TableRow>
      <asp:TableRow><asp:TableCell /><asp:TableCell /></asp:TableRow>
      <asp:TableRow><asp:TableCell /><asp:TableCell /></asp:TableRow>
    </asp:Table>
    <script type="text/javascript"><asp:Literal id="message" runat="server" /></script>
    <input type="hidden" id="setUseGenValue" runat="server" />
    <input type="hidden" id="clearFlag" runat="server" />
    <asp:Label id="state" runat="server" />
    <asp:RadioButtonList id="rd_selected" runat="server" />
    <asp:CheckBox id="ckbReInPosSystemRule" runat="server" />
    <a href="#" onclick="f_setUseGen(); return false;">启用并生成职员代码</a>
    <a href="#" onclick="document.getElementById('setUseGenValue').value = '0'; __doPostBack('lbSetUseGen', ''); return false;">禁用</a>
    <script type="text/javascript">
      // 按所选规则（系统默认 1，用户自定义 2）启用代码生成器
      function f_setUseGen() {
        var r = document.querySelector("input[name=rd_selected]:checked");
        if (!r) return;
        document.getElementById("setUseGenValue").value = String(Number(r.value) + 1);
        document.getElementById("clearFlag").value = "0";
        __doPostBack("lbSetUseGen", "");
      }
    </script>
  </form>
</body>
</html>
