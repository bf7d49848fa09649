<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionPlanManage" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionPlanManage</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lbUnit" runat="server" />
    <asp:Label id="lbCheckStatus" runat="server" />
    <asp:LinkButton id="lbnChangeUnit" runat="server" />
    <asp:LinkButton id="lbnConfirm" runat="server" />
    <asp:LinkButton id="lbnAgree" runat="server" />
    <asp:LinkButton id="lbnNoAgree" runat="server" />
    <input type="hidden" id="unitCode" runat="server" />
    <input type="hidden" id="unitId" runat="server" />
    <input type="hidden" id="principalId" runat="server" />
    <input type="hidden" id="checkStatus" runat="server" />
    <input type="hidden" id="manageModel" runat="server" />
    <input type="hidden" id="canSubmit" runat="server" />
    <input type="hidden" id="isInWorkflow" runat="server" />
    <input type="hidden" id="feedback" runat="server" />
    <input type="hidden" id="msgDealStatus" runat="server" />
    <input type="hidden" id="path" runat="server" />
    <div><%= _year %> <%= _unitFullName %></div>
    <script type="text/javascript">
      document.dict = { rows: <%= _rows %>, rowdata: [], rowid: [] };
      <%= _javascript %>
    </script>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
