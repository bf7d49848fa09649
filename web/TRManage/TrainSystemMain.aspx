<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainSystemMain" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainSystemMain</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="TrainClassTypeTree.aspx">培训课程类别</a>
    <a href="TrainChannelList.aspx">培训渠道</a>
    <a href="TrainTeacherFrameset.aspx">培训讲师类别</a>
    <a href="TrainMaterialList.aspx">培训资料</a>
  </form>
</body>
</html>
