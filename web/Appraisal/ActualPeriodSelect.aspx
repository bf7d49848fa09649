<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ActualPeriodSelect" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ActualPeriodSelect</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="ValidFrom" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="ValidTo" DataFormatString="{0:yyyy-MM-dd}" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
