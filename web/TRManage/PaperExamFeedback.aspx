<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.PaperExamFeedback" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PaperExamFeedback</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="lbNoSubmit" runat="server" />
    <asp:Label id="lbSubmit" runat="server" />
    <asp:Label id="lbAppraise" runat="server" />
    <asp:Label id="lbTotal" runat="server" />
    <asp:Label id="lbPaperScore" runat="server" />
    <asp:Label id="lbPaperAvgScore" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Label id="lbEexcellenceUpDownScorce" runat="server" />
    <asp:Label id="lbEexcellenceRecordCount" runat="server" />
    <asp:Label id="lbGoodUpDownScorce" runat="server" />
    <asp:Label id="lbGoodRecordCount" runat="server" />
    <asp:Label id="lbEligibilityUpDownScorce" runat="server" />
    <asp:Label id="lbEligibilityRecordCount" runat="server" />
    <asp:Label id="lbNotEligibilityUpDownScorce" runat="server" />
    <asp:Label id="lbNotEligibilityRecordCount" runat="server" />
    <asp:Label id="lbPassRate" runat="server" />
    <asp:Label id="lbPassNum" runat="server" />
  </form>
</body>
</html>
