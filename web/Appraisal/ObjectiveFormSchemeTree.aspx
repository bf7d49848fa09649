<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.ObjectiveFormSchemeTree" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveFormSchemeTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FCode" />
        <asp:BoundColumn DataField="FName" />
        <asp:BoundColumn DataField="FRemark" />
      </Columns>
    </kd:KDGrid>
    <erp:KDErpButton id="btnSure" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
  </form>
</body>
</html>
