<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.RequirementClassList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RequirementClassList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <erp:KDXGrid id="xgClass" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
  </form>
</body>
</html>
