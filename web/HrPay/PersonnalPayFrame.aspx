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
    <a href="javascript:void window.open('../Public/ReportFilter.aspx?Type=' + (document.getElementById('hdTabIndex').value == '1' ? 'PersonalFundQuery' : 'PersonalPayQuery'))">过滤</a>
    <erp:KDTabStrip id="KDTabStrip1" runat="server">
      <ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab /><ie:TabSeparator /><ie:Tab />
    </erp:KDTabStrip>
    <iframe src="<%= PageUrl %>"></iframe>
    <script type="text/javascript">
      // 页签：所点页签的序号（0 我的薪资，1 我的基金，2 薪酬变更历史）交给 hdTabIndex，由 lbTab 回发
      var tabs = document.getElementById("KDTabStrip1").getElementsByTagName("a");
      for (var i = 0; i < tabs.length; i++) tabs[i].onclick = new Function("document.getElementById('hdTabIndex').value = " + i + "; __doPostBack('lbTab', ''); return false;");
      // 过滤：报表过滤页（我的薪资、我的基金的报表）的确定交回"显示字段$条件$排序$高级条件"，放入 hdFilter，由 lbTab 回发，当前页签的记录表按它查询
      function f_filter(v) { document.getElementById('hdFilter').value = v; __doPostBack('lbTab', ''); }
    </script>

  </form>
</body>
</html>
