<%@ Page Language="C#" AutoEventWireup="false" Inherits="KingDee.HR_SLWeb.SLSystem.SalaryCategory" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SalaryCategory</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="Label1" runat="server" />
    <asp:RadioButtonList id="rbl_Category" runat="server" />
    <asp:Label id="Label2" runat="server" />
    <input type="hidden" id="hdSearchCondition" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
  </form>
</body>
</html>
