<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Workflow._Default" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>_Default</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDTreeView id="treeview" runat="server" />
    <iframe name="frmright"></iframe>
    <script type="text/javascript">
      if ("<%= IsNeedUpgrade %>" == "1") location.href = "../SysManage/SystemSettings.aspx?Type=systemdataupdate&update=workflow";
    </script>
  </form>
</body>
</html>
