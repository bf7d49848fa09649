<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLEmpAtb" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLEmpAtb</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Label id="Label1" runat="server" />
    <asp:RadioButtonList id="rbl_Category" runat="server" />
    <asp:Label id="Label2" runat="server" />
    <input type="hidden" id="hdSearchCondition" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <a href="SLEmpAtbHelp.aspx" target="_blank">帮助</a>
  </form>
</body>
</html>
