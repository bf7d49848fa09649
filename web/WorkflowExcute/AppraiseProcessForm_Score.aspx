<%@ Page Language="C#" AutoEventWireup="false" Inherits="HRWebUI.WorkflowExcute.AppraiseProcessForm_Score" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraiseProcessForm_Score</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Repeater id="dgItemList" runat="server" />
  </form>
</body>
</html>
