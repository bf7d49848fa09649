<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.FormManage.FormRander" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>FormRander</title>
</head>
<frameset rows="*">
  <frame name="form" src="FormDisplay.aspx?<%= argString %>" />
</frameset>
</html>
