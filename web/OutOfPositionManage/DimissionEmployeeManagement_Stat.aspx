<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.OutOfPositionManage.DimissionEmployeeManagement_Stat" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>DimissionEmployeeManagement_Stat</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="dimTypeIds" runat="server" />
    <input type="hidden" id="dimReasonIds" runat="server" />
    <asp:TextBox id="txtDimType" runat="server" />
    <asp:TextBox id="txtDimReason" runat="server" />
    <asp:DropDownList id="ddlMultiTables" runat="server" />
    <asp:TextBox id="txtEmp" runat="server" />
    <input type="hidden" id="schemeid" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <asp:LinkButton id="lbAction" runat="server" />
    <input type="hidden" id="unitName" runat="server" />
    <input type="hidden" id="unitCode" runat="server" />
  </form>
</body>
</html>
