<%@ Page Language="C#" AutoEventWireup="true" Inherits="Kingdee.Erp.Base.Workflow.workflow.WFProxy_F7ProcessContent" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WFProxy_F7ProcessContent</title>
</head>
<body>
  <form id="form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false" OnGetDataSource="dgItemList_GetDataSource">
      <Columns>
        <asp:BoundColumn DataField="FProcessID" Visible="false" />
        <asp:BoundColumn DataField="FCode" />
        <asp:BoundColumn DataField="FName" />
        <asp:BoundColumn DataField="FCreateDate" />
        <asp:BoundColumn DataField="FDescription" />
        <asp:BoundColumn DataField="UseStatus" />
      </Columns>
    </kd:KDGrid>
    <erp:KDErpButton id="imgsure" runat="server" />
    <erp:KDErpButton id="cancel" runat="server" />
  </form>
</body>
</html>
