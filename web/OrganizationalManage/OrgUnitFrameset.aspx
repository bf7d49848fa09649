<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.OrgUnitFrameset" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>OrgUnitFrameset</title>
</head>
<frameset cols="25%,*">
  <frame name="frmleft" src="OrgUnitTree.aspx?frameworkid=<%= pramFrameworkId %>&amp;treeviewname=<%= TreeviewName %>&amp;ShowType=<%= pramShowType %>&amp;ShowLevel=<%= pramShowLevel %>&amp;SelectType=<%= pramSelectType %>&amp;SelectedID=<%= pramSelectedID %>&amp;f7Permission=<%= f7Permission %>" />
  <frame name="frmright" src="<%= FrmrightUrl %>" />
</frameset>
<form id="Form1" runat="server"></form>
</html>
