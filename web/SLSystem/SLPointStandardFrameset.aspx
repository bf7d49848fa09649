<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.HR_SLWeb.SLSystem.SLPointStandardFrameset" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SLPointStandardFrameset</title>
</head>
<frameset cols="25%,*">
  <frame name="frmleft" src="SLPointStandardLeftTree.aspx?schemeID=<%= SchemeID %>&SelectedNodeID=<%= SelectedNodeID %>" />
  <frame name="frmright" src="<%= FrmRightURL %>" />
</frameset>
<form id="Form1" runat="server">
  <input type="hidden" id="hdSchemeID" runat="server" />
</form>
</html>
