<%@ Page Language="C#" AutoEventWireup="false" Inherits="HR_APPWeb.AppraisalBase.AppraisalSummarySetting" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>AppraisalSummarySetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:CheckBox id="chkBaseFunction" runat="server" />
    <asp:CheckBox id="chkObjectiveSummary" runat="server" />
    <asp:CheckBox id="chkGeneralSummary" runat="server" />
    <asp:CheckBox id="chkTalkRecord" runat="server" />
    <asp:CheckBox id="chkForbidEditSummary" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbnSave" runat="server" Text="保存" />
  </form>
</body>
</html>
