<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.HireNoticeToOthers" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HireNoticeToOthers</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ApplicantName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="UnitFullName" />
        <asp:BoundColumn DataField="ToPositionDate" />
        <asp:BoundColumn DataField="Contact" />
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:ListBox id="hireAssigner" runat="server" SelectionMode="Multiple" />
    <asp:ImageButton id="imgBtnRight" runat="server" />
    <asp:ImageButton id="imgBtnLeft" runat="server" />
    <asp:ListBox id="SelectedAssigner" runat="server" SelectionMode="Multiple" />
    <asp:TextBox id="txtMessBody" runat="server" />
    <asp:ImageButton id="imgBtnDelEmployee" runat="server" />
    <asp:LinkButton id="lbAddEmployee" runat="server" />
    <input type="hidden" id="hdSelectedEmloyee" runat="server" />
    <input type="hidden" id="hdMessTitle" runat="server" />
    <input type="hidden" id="hdMessBody" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
  </form>
</body>
</html>
