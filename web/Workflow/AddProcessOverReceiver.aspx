<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Workflow.AddProcessOverReceiver" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AddProcessOverReceiver</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="ImgButton_confirm" runat="server" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:TextBox id="tx_Name" runat="server" />
    <asp:DropDownList id="droplist_Condition" runat="server">
      <asp:ListItem Value="All" />
      <asp:ListItem Value="Agree" />
      <asp:ListItem Value="NotAgree" />
    </asp:DropDownList>
    <asp:DropDownList id="droplist_Class" runat="server">
      <asp:ListItem Value="position" />
      <asp:ListItem Value="employee" />
      <asp:ListItem Value="node" />
    </asp:DropDownList>
    <input type="checkbox" id="cb_continue" runat="server" />
    <input type="checkbox" id="cb_isCanViewBill" runat="server" />
    <input type="hidden" id="inp_ProcessID" runat="server" />
    <input type="hidden" id="obj_name" runat="server" />
    <input type="hidden" id="obj_receiverID" runat="server" />
    <input type="hidden" id="obj_receiverType" runat="server" />
    <input type="hidden" id="obj_condition" runat="server" />
    <asp:Literal id="message" runat="server" />
    <input type="hidden" id="has_change" runat="server" />
    <asp:LinkButton id="lb_create" runat="server" />
  </form>
</body>
</html>
