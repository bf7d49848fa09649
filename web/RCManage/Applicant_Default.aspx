<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.Applicant_Default" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>Applicant_Default</title>
</head>
<body>
  <form id="Form1" runat="server">
    <input type="hidden" id="SelectedType" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <iframe name="frmleft" src="ApplicantList.aspx"></iframe>
    <iframe name="frmright" src="ApplicantInfo_Main.aspx<%= Request.Url.Query %>"></iframe>
    <script type="text/javascript">// IE's navigate(url), which ApplicantAdd's 确定 (保存并录入其他信息, 连续添加) calls on this frameset
      window.navigate = function (url) { window.open(url, "_self"); };</script>
  </form>
</body>
</html>
