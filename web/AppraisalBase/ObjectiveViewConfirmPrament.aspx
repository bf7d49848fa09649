<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.AppraisalBase.ObjectiveViewConfirmPrament" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveViewConfirmPrament</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <input type="hidden" id="hdViewConfirmXML" runat="server" />
  </form>
</body>
</html>
