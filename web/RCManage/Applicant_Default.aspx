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
    <iframe name="frmright" src="ApplicantInfo_Main.aspx?pageflag=<%= pageflag %>"></iframe>
  </form>
</body>
</html>
