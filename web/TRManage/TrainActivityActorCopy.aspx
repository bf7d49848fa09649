<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.TRManage.TrainActivityActorCopy" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityActorCopy</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtActivityName" runat="server" />
    <asp:TextBox id="txtClassNames" runat="server" />
    <input type="hidden" id="hdClassIds" runat="server" />
    <input type="hidden" id="hdActivityId" runat="server" />
    <input type="hidden" id="hdEmpIds" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <asp:CheckBox id="cbCopyAll" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="EmployeeName" />
      </Columns>
    </kd:KDGrid>
    <erp:KDErpButton id="btnOk" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
  </form>
</body>
</html>
