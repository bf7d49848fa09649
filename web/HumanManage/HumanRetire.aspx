<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.HumanRetire" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HumanRetire</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Table id="mytable" runat="server" />
    <input type="hidden" id="ownerType" runat="server" />
    <input type="hidden" id="hdEmpId" runat="server" />
    <input type="hidden" id="hdEmpList" runat="server" />
    <input type="hidden" id="hdDate" runat="server" />
    <input type="hidden" id="hdSelectedOwnerIDs" runat="server" />
    <input type="hidden" id="InOtherProcess" runat="server" />
    <input type="hidden" id="process_Id" runat="server" />
    <input type="hidden" id="hdIsSalaryDate" runat="server" />
    <asp:LinkButton id="lbCreate" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
