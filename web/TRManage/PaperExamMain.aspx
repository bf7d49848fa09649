<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.PaperExamMain" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PaperExamMain</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="PaperList.aspx">试卷管理</a>
    <a href="PaperInstanceList.aspx">考试汇总管理</a>
    <a href="TrainExamList.aspx">培训考试管理</a>
  </form>
</body>
</html>
