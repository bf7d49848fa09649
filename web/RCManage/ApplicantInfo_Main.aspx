<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.ApplicantInfo_Main" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ApplicantInfo_Main</title>
</head>
<body>
  <form id="Form1" runat="server">

    <iframe name="frmlist" src="ApplicantInfo_List.aspx<%= Request.Url.Query %>"></iframe>
    <iframe name="frminfo" src="ApplicantAdd.aspx<%= Request.Url.Query %>"></iframe>
  </form>
</body>
</html>
