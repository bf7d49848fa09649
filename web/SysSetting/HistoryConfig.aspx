<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysSetting.HistoryConfig" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HistoryConfig</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
  </form>
</body>
</html>
