<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmpResumeData" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpResumeData</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdEmIds" runat="server" />
    <asp:LinkButton id="lbnCreate" runat="server" />
    <input type="hidden" id="hdStatus" runat="server" />
    <input type="hidden" id="hdReturnValue" runat="server" />
  </form>
</body>
</html>
