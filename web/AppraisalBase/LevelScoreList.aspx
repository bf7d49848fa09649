<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.AppraisalBase.LevelScoreList" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>LevelScoreList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_OK" runat="server" />
    <erp:KDErpButton id="btn_Cancel" runat="server" />
    <erp:KDErpButton id="btn_Cancel2" runat="server" />
    <asp:CheckBox id="cbxContinueAdd" runat="server" />
    <asp:ImageButton id="imgBtnSure" runat="server" />
    <asp:Label id="MessInfo" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="FValue" />
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="Description" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
