<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.RecruitActivityMain" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RecruitActivityMain</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="CompanyCode" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="RecruitReport.aspx?Type=RecruitReport">应聘人员综合报表</a>
    <a href="TRMPhaseList.aspx?Type=TRMReport">高级人才列表</a>
  </form>
</body>
</html>
