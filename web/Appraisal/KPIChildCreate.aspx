<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.Appraisal.KPIChildCreate" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>KPIChildCreate</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="CategoryName" />
        <asp:BoundColumn DataField="Content" />
        <asp:BoundColumn DataField="Standard" />
      </Columns>
    </kd:KDGrid>
    <erp:KDErpButton id="btnSure" runat="server" />
    <erp:KDErpButton id="btnCancel" runat="server" />
  </form>
</body>
</html>
