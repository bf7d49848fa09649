<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.InterViewMain" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>InterViewMain</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="CompanyCode" runat="server" />
    <a href="Applicant_List.aspx?Type=ApplicantInfoSelect">资料筛选</a>
    <a href="InterViewMember_List.aspx?Type=ApplicantInterviewSelect">面试管理</a>
    <a href="InterView_Result.aspx?Type=ApplicantHireSelect">录用管理</a>
  </form>
</body>
</html>
