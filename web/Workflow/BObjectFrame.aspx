<%@ Page Language="C#" AutoEventWireup="false" Inherits="Kingdee.Erp.Base.Workflow.BObjectFrame" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>BObjectFrame</title>
</head>
<body>
  <form id="Form1" runat="server">
    <iframe name="frmObject" src="BObject.aspx?ObjName=<%= Server.UrlEncode(Request["ObjName"]) %>&amp;ObjText=<%= Server.UrlEncode(Request["ObjText"]) %>"></iframe>
    <iframe name="frmProperty" src="BOPropertyList.aspx?sObjName=<%= Server.UrlEncode(Request["ObjName"]) %>&amp;sObjText=<%= Server.UrlEncode(Request["ObjText"]) %>"></iframe>
    <iframe name="frmButton" src="BOButton.aspx"></iframe>
    <iframe name="frmList" src="BObjectGetList.aspx" style="display:none"></iframe>
  </form>
</body>
</html>
