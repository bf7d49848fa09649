<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.AccessoryMain" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AccessoryMain</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="treeview" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <iframe name="frmright" src="AccessoryManage.aspx?Mode=All"></iframe>
  </form>
</body>
</html>
