<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.JobFrameSet" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>JobFrameSet</title>
  <script type="text/javascript">
    // The job list in frmright calls these with the toolbar that fits the unit and the user's right: its edit bar
    // (jobtoolbar) and its view bar (viewtoolbar).
    function bar(edit, view) {
      var d = frames["frmright"].document;
      d.getElementById("jobtoolbar").style.display = edit ? "" : "none";
      d.getElementById("viewtoolbar").style.display = view ? "" : "none";
    }
    function showjobtoolbar() { bar(true, true); }
    function showjobtoolbarcom() { bar(true, true); }
    function readonlytoolbar() { bar(false, true); }
    function cleartoolbar() { bar(false, false); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDTreeView id="kdtreeview" runat="server" />
    <iframe name="frmright" src="<%= _frmRightUrl %>"></iframe>
  </form>
</body>
</html>
