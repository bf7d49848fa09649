<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.HumanRankChangeWithdraw" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HumanRankChangeWithdraw</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDSpread id="KDSpread1" runat="server" />
    <asp:LinkButton id="lbSelect" runat="server" />
    <input type="hidden" id="hdEmpIds" runat="server" />
    <input type="hidden" id="hdDelEmpIds" runat="server" />
  </form>
</body>
</html>
