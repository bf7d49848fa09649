<%@ Page Language="C#" Inherits="Kingdee.Erp.Base.Workflow.workflow.WFProxy_F7ProcessSearchResult" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <meta charset="utf-8" />
  <title>WFProxy_F7ProcessSearchResult</title>
</head>
<body>
  <form id="form1" runat="server">
    <asp:HiddenField id="hidSelectedIDs" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false" OnGetDataSource="dgItemList_GetDataSource">
      <Columns>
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
