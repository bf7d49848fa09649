<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.CMPPositionFrameset" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CMPPositionFrameset</title>
</head>
<frameset cols="30%,*">
  <frame name="<%= TreeviewName %>" src="<%= TreeUrl %>" />
  <frame name="frmright" src="<%= FrmrightUrl %>" />
</frameset>
<noframes>
  <form id="Form1" runat="server">
    <asp:Literal id="ltscript" runat="server" />
  </form>
</noframes>
</html>
