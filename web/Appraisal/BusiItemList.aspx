<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.BusiItemList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BusiItemList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <a href="ItemTypeSearch.aspx?busiTypeId=<%= ViewState["busiTypeId"] %>&amp;objType=<%= ViewState["objType"] %>" target="_blank">增加统计项目</a>
    <iframe name="frmright" src="BusiItemDetail.aspx?busiTypeId=<%= ViewState["busiTypeId"] %>&amp;objType=<%= ViewState["objType"] %>"></iframe>
  </form>
</body>
</html>
