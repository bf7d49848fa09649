<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainNoticeMain" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainNoticeMain</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="TrainNoticeList.aspx">培训征集通知</a>
    <a href="TrainRequirementList.aspx">部门培训申请</a>
    <a href="TrainAllRequirementList.aspx">培训申请</a>
    <a href="../RCManage/TrainRequirementReport.aspx?Type=TrainRequirementReport">培训需求列表</a>
  </form>
</body>
</html>
