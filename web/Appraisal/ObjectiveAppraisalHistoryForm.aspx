<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveAppraisalHistoryForm" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveAppraisalHistoryForm</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Repeater id="dgItemList" runat="server" />
    <asp:Label id="lbDepartment" runat="server" />
    <asp:Label id="lbName" runat="server" />
    <table id="remarkTable" runat="server"><tr><td></td></tr></table>
    <asp:Literal id="ltscript" runat="server" />
    <asp:Label id="labAppraiseLevel" runat="server" />
  </form>
</body>
</html>
