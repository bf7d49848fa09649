<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.KPICategoryList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>KPICategoryList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <a href="KPICategoryCreate.aspx?categoryId=null" target="_blank">新增类型</a>
    <iframe name="frmright" src="KPICategoryDetail.aspx"></iframe>
  </form>
</body>
</html>
