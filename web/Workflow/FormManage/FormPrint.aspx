<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.FormManage.FormPrint" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>FormPrint</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btnPrint" runat="server" />
    <erp:KDErpButton id="btnPrintNoBorder" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FApprover" />
        <asp:BoundColumn DataField="FActivityDefName" />
        <asp:BoundColumn DataField="PosName" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="FApproveOpinion" />
        <asp:BoundColumn DataField="FCause" />
        <asp:BoundColumn DataField="FApproveDate" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
