<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Trees.SurveyGroupEmployeeTree" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SurveyGroupEmployeeTree</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDTreeView id="KDTreeView1" runat="server" />
  </form>
</body>
</html>
