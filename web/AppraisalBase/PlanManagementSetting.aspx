<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.AppraisalBase.PlanManagementSetting" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PlanManagementSetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="MessInfo" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <asp:LinkButton id="lbSave" runat="server" />
    <input type="hidden" id="hdModifyXml" runat="server" />
    <input type="hidden" id="hdPageType" runat="server" />
    <script type="text/javascript"><asp:Literal id="lt_script" runat="server" /></script>
  </form>
</body>
</html>
