<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.RecruitProcessForm" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RecruitProcessForm</title>
  <script src="../BehaviorLibrary/behaviors.js"></script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton id="lbnCanBeHire" runat="server" />
    <asp:LinkButton id="lbnNotHire" runat="server" />
    <asp:LinkButton id="lbsaveresult" runat="server" />
    <asp:LinkButton id="lbBackUp" runat="server" />
    <asp:LinkButton id="lbReturn" runat="server" />
    <asp:LinkButton id="lbRecommend" runat="server" />
    <asp:TextBox id="txtExamScore" runat="server" />
    <asp:DropDownList id="rbnValue" runat="server" />
    <asp:TextBox id="txtComment" runat="server" />
    <asp:TextBox id="txtApplicantName" runat="server" />
    <asp:TextBox id="txtPosition" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <input type="hidden" id="hdInterviewDate" runat="server" />
    <kdweb:DatePicker id="dpInterviewDate" for="hdInterviewDate"></kdweb:DatePicker>
    <asp:TextBox id="txtInterviewScore" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="Recommend.aspx?ViewID=<%= ViewId %>&amp;Sequence=<%= SequenceNo %>" target="_blank">推荐</a>
  </form>
</body>
</html>
