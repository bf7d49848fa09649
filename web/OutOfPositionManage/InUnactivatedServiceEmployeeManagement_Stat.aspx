<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.OutOfPositionManage.InUnactivatedServiceEmployeeManagement_Stat" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>InUnactivatedServiceEmployeeManagement_Stat</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddlMultiTables" runat="server" />
    <asp:TextBox id="txtEmp" runat="server" />
    <asp:TextBox id="txtOutOfPosType" runat="server" />
    <asp:TextBox id="txtOutOfPosReason" runat="server" />
    <input type="hidden" id="outOfPosTypeIds" runat="server" />
    <input type="hidden" id="schemeid" runat="server" />
    <input type="hidden" id="outOfPosReasonIds" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <asp:LinkButton id="lbAction" runat="server" />
    <input type="hidden" id="unitName" runat="server" />
    <input type="hidden" id="unitCode" runat="server" />
  </form>
</body>
</html>
