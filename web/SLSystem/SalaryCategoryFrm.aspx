<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SalaryCategoryFrm" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SalaryCategoryFrm</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="treeview" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <iframe name="frmright"></iframe>
  </form>
</body>
</html>
