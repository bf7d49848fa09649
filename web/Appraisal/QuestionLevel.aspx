<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.QuestionLevel" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionLevel</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <iframe name="frmleft" src="QuestionLevelGroupTree.aspx"></iframe>
    <iframe name="frmright" src="QuestionLevelList.aspx"></iframe>
  </form>
</body>
</html>
