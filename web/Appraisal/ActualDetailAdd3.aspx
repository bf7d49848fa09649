<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ActualDetailAdd3" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ActualDetailAdd3</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <input type="hidden" id="examType" runat="server" />
    <input type="hidden" id="busiTypeId" runat="server" />
    <asp:Panel id="PanelYes" runat="server" />
  </form>
</body>
</html>
