<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.ERP.HRMS.WebUI.SysManage.UserInfoModifyErr" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>UserInfoModifyErr</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_back_1" runat="server" />
  </form>
</body>
</html>
