<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.CCFrame" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CCFrame</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <erp:KDTabStrip id="KDTabStrip1" runat="server" />
    <iframe name="frmCC" id="frmCC" src="CCSetting.aspx"></iframe>
    <script type="text/javascript">
      // 页签依次打开：账套标识、查询站点维护、集团用户
      var pages = ["CCSetting.aspx", "CCWebsiteList.aspx", "CCAccountList.aspx"];
      var tabs = document.querySelectorAll("a[href*=KDTabStrip1]");
      for (var i = 0; i < tabs.length && i < pages.length; i++) { tabs[i].href = pages[i]; tabs[i].target = "frmCC"; }
    </script>
  </form>
</body>
</html>
