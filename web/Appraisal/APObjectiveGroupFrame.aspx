<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.APObjectiveGroupFrame" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>APObjectiveGroupFrame</title>
</head>
<body>
  <form id="Form1" runat="server">

    <iframe name="frmtree" src="APGatherPeriodSolutionTree.aspx?periodId=<%= Request["periodId"] %>&amp;examtype=<%= Request["examtype"] %>&amp;groupid=<%= Request["groupid"] %>"></iframe>
    <iframe name="frmleft" src="APObjectiveGroupList.aspx?periodId=<%= Request["periodId"] %>"></iframe>
    <iframe name="frmright" src="APObjectiveGroupSelect.aspx"></iframe>
  </form>
</body>
</html>
