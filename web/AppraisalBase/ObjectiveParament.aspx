<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.AppraisalBase.ObjectiveParament" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveParament</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <asp:Label id="MessInfo" runat="server" />
  </form>
</body>
</html>
