<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.PayTypeList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PayTypeList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtName" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:ImageButton id="imgBtnSure" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:TextBox id="txtCode" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FClsID" />
        <asp:BoundColumn DataField="FClsName" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="FYear" />
        <asp:BoundColumn DataField="FPeriod" />
        <asp:BoundColumn DataField="FPutNo" />
        <asp:BoundColumn DataField="FMulti" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
