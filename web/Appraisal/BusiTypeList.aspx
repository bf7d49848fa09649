<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.BusiTypeList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BusiTypeList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <input type="hidden" id="txtObjType" runat="server" />
    <input type="hidden" id="hdFilter" runat="server" />
    <a href="BusiTypeCreate.aspx?objTypeId=<%= ojbType %>" target="_blank">新增</a>
    <a href="BusiAdvance.aspx" target="_blank">过滤</a>
    <iframe name="frmright" src="BusiType.aspx?control=<%= control %>"></iframe>
  </form>
</body>
</html>
