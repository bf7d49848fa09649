<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ReqPositionImport_Advance" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReqPositionImport_Advance</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtCompany" runat="server" />
    <input type="hidden" id="unitcode" runat="server" />
    <asp:RadioButton id="rdbBeyondZero" runat="server" />
    <asp:RadioButton id="rdbAll" runat="server" />
  </form>
</body>
</html>
