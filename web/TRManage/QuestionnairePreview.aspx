<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.QuestionnairePreview" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionnairePreview</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Table id="tbContent" runat="server" />
    <asp:Label id="lbTitle" runat="server" />
    <input type="hidden" id="qid" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
