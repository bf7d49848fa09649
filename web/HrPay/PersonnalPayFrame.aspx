<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HrPay.PersonnalPayFrame" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PersonnalPayFrame</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="hdTabIndex" runat="server" />
    <input type="hidden" id="hdFilter" runat="server" />
    <asp:LinkButton id="lbTab" runat="server" />
    <erp:KDTabStrip id="KDTabStrip1" runat="server">
      <ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab />
    </erp:KDTabStrip>
    <iframe src="<%= PageUrl %>"></iframe>
    <script type="text/javascript">
      // 页签：所点页签的序号（0 我的薪资，1 我的基金，2 薪酬变更历史）交给 hdTabIndex，由 lbTab 回发
      var tabs = document.getElementById("KDTabStrip1").getElementsByTagName("a");
      for (var i = 0; i < tabs.length; i++) tabs[i].onclick = new Function("document.getElementById('hdTabIndex').value = " + i + "; __doPostBack('lbTab', ''); return false;");
    </script>

  </form>
</body>
</html>
