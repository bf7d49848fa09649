<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeBatchModifyMulti" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeBatchModifyMulti</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Panel id="LeftPanel" runat="server" />
    <asp:DropDownList id="ddl_Tables" runat="server" AutoPostBack="true" />
    <asp:Table id="LeftTable" runat="server" />
    <asp:RadioButtonList id="radioButtonList" runat="server" AutoPostBack="true" />
    <input type="hidden" id="hdSql" runat="server" />
    <input type="hidden" id="windowMode" runat="server" />
    <input type="hidden" id="UrlTableID" runat="server" />
    <input type="hidden" id="UrlEmpID" runat="server" />
    <asp:LinkButton id="lbFilter" runat="server" />
  </form>
</body>
</html>
