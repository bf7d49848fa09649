<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ChoosePlanActivity" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ChoosePlanActivity</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDXGrid id="kdxGrid" runat="server">
      <erp:Header>
        <erp:HeaderColumn Type="dropdownlist" />
        <erp:HeaderColumn Type="label" />
      </erp:Header>
    </erp:KDXGrid>
  </form>
</body>
</html>
