<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.AppraisalResultReport_Static" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalResultReport_Static</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtJobName" runat="server" />
    <input type="hidden" id="hdjobid" runat="server" />
    <asp:TextBox id="txtActor" runat="server" />
    <input type="hidden" id="hdActorId" runat="server" />
  </form>
</body>
</html>
