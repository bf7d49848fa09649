<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.OutOfPositionManage.RetireEmployeeManagement_Stat" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RetireEmployeeManagement_Stat</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddlMultiTables" runat="server" />
    <asp:TextBox id="txtEmp" runat="server" />
    <asp:TextBox id="txtRetireType" runat="server" />
    <asp:TextBox id="txtRetireReason" runat="server" />
    <input type="hidden" id="schemeid" runat="server" />
    <input type="hidden" id="retireReasonIds" runat="server" />
    <asp:LinkButton id="lbAction" runat="server" />
    <input type="hidden" id="unitName" runat="server" />
    <input type="hidden" id="unitCode" runat="server" />
    <input type="hidden" id="retireTypeIds" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
