<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.MyPlanViewReport" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>MyPlanViewReport</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="hdPlanPeriod" runat="server" />
    <input type="hidden" id="hdDate" runat="server" />
    <input type="hidden" id="hdDate1" runat="server" />
    <asp:DropDownList id="ddlLastPeriod" runat="server" />
    <asp:TextBox id="txtPlanPeriod" runat="server" />
    <asp:TextBox id="txtPlanHandelMan" runat="server" />
    <input type="hidden" id="hdPlanHandelMan" runat="server" />
    <asp:CheckBox id="disPlayItem" runat="server" />
    <asp:RadioButton id="rbtDate1" runat="server" />
    <asp:RadioButton id="rbtDate2" runat="server" />
    <asp:RadioButton id="rbtDate3" runat="server" />
  </form>
</body>
</html>
