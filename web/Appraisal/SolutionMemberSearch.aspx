<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SolutionMemberSearch" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SolutionMemberSearch</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:TextBox id="txtEmployee" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
    <input type="hidden" id="hdRadio" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="EName" />
        <asp:BoundColumn DataField="UName" />
        <asp:BoundColumn DataField="PName" />
        <asp:BoundColumn DataField="SolutionName" />
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
