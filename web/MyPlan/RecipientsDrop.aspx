<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.MyPlan.RecipientsDrop" %>
<%@ Register TagPrefix="uc1" TagName="DeleteDialogBox" Src="~/UserControls/DeleteDialogBox.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RecipientsDrop</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:DeleteDialogBox id="deleteDialogBox1" runat="server" />
  </form>
</body>
</html>
