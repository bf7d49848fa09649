<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveAppraisalForm" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="uc1" TagName="AppraiseProcessFormControl" Src="~/Appraisal/AppraiseProcessFormControl.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveAppraisalForm</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="msgid" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <uc1:AppraiseProcessFormControl id="appraiseProcessFormControl" runat="server" />
  </form>
</body>
</html>
