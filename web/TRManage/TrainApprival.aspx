<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainApprival" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainApprival</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDXGrid id="xgid" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn Type="dropdownlist" />
      </erp:Header>
    </erp:KDXGrid>
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
