<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.SVGFrame" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SVGFrame</title>
</head>
<body>
  <form id="Form1" runat="server">
    <a href="OrgViewList.aspx?type=<%= Type %>&amp;actor=<%= Actor %>&amp;id=<%= ID %>" target="_blank">方案列表</a>
    <a href="OrgViewProp.aspx?id=<%= ID %>&amp;level=<%= Level %>&amp;color=<%= Color %>&amp;name=<%= Server.UrlEncode(Name) %>&amp;description=<%= Server.UrlEncode(Description) %>" target="_blank">方案属性</a>
    <a href="OrgViewEmployeeList.aspx?orgViewId=<%= ID %>" target="_blank">员工列表</a>
    <iframe name="frmtoolbar" src="SVGToolBar.aspx"></iframe>
    <iframe name="frmview" src="OrgView.aspx?<%= ID == "" ? "" : "id=" + ID + "&amp;" %>type=<%= Type %>&amp;action=<%= Action %>&amp;level=<%= Level %>&amp;color=<%= Color %>&amp;isShowUnitPrincipalInfo=<%= IsShowUnitPrincipalInfo %>&amp;frameBaseName=<%= FrameBaseName %>"></iframe>
    <iframe name="frmsave" src="OrgViewSave.aspx"></iframe>
  </form>
</body>
</html>
