<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeMultiBatchInsert" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeMultiBatchInsert</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Panel id="LeftPanel" runat="server" />
    <asp:Panel id="RightPanel" runat="server" />
    <asp:Table id="RightTable" runat="server" />
    <asp:LinkButton id="lb_Save" runat="server" />
    <asp:LinkButton id="lb_Add" runat="server" />
    <asp:Table id="LeftTable" runat="server" />
    <asp:DropDownList id="tableList" runat="server" />
    <input type="hidden" id="windowMode" runat="server" />
    <input type="hidden" id="hdSql" runat="server" />
    <asp:LinkButton id="lbFilter" runat="server" />
    <input type="hidden" id="refresh" runat="server" />
    <asp:Literal id="message" runat="server" />
    <input type="hidden" id="hdSalarySyn" runat="server" />
    <asp:Literal id="ltInfo" runat="server" />
  </form>
</body>
</html>
