<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeChangingHistoryMain" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeChangingHistoryMain</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddl_info" runat="server" AutoPostBack="true" />
    <iframe src="<%= m_IframeSrc %>"></iframe>
  </form>
</body>
</html>
