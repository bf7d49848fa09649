<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionPlan_Approve" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionPlan_Approve</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtCause" runat="server" />
    <asp:ImageButton id="btnOK" runat="server" />
  </form>
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  <!-- the opinion typed (m_dictReturn) goes to the plan page that opened this one -->
  <script type="text/javascript">if (window.m_dictReturn && window.opener && opener.f_setFeedback) opener.f_setFeedback(m_dictReturn);</script>
</body>
</html>
