<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.OutOfPositionManage.ReEngageEmployeeMode" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ReEngageEmployeeMode</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:RadioButton id="rdbHuman" runat="server" />
    <asp:RadioButton id="rdbWorkflow" runat="server" />
    <asp:LinkButton id="lbChose" runat="server" />
  </form>
</body>
</html>
