<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ProcessControlReport_Statistics" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ProcessControlReport_Statistics</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtJobName" runat="server" />
    <input type="hidden" id="hdjobid" runat="server" />
    <asp:TextBox id="txtUnitName" runat="server" />
    <input type="hidden" id="hdunitid" runat="server" />
    <asp:TextBox id="txtActor" runat="server" />
    <input type="hidden" id="hdActorId" runat="server" />
    <asp:CheckBox id="ckbComplete" runat="server" />
  </form>
</body>
</html>
