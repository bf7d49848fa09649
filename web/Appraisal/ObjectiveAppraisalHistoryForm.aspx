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
    <asp:Repeater id="dgItemList" runat="server">
      <HeaderTemplate>
        <table border="1"><tr runat="server"><th>权重</th></tr>
      </HeaderTemplate>
      <ItemTemplate>
        <tr runat="server"><td><%# Eval("Weight", "{0:0.####}") %></td></tr>
      </ItemTemplate>
      <FooterTemplate>
        <tr runat="server"><td>合计</td></tr>
        <tr runat="server"><td>总分</td><td></td></tr></table>
      </FooterTemplate>
    </asp:Repeater>
    <asp:Label id="lbDepartment" runat="server" />
    <asp:Label id="lbName" runat="server" />
    <table id="remarkTable" runat="server"><tr><td></td></tr></table>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Label id="labAppraiseLevel" runat="server" />
  </form>
</body>
</html>
