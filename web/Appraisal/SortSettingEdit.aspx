<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.SortSettingEdit" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SortSettingEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="ltscript" runat="server" />
    <kd:KDSpread id="KDSpread1" runat="server" />
    <asp:TextBox id="txtBigAdjust" runat="server" />
    <asp:TextBox id="txtSmallAdjust" runat="server" />
  </form>
</body>
</html>
