<%@ Page Language="C#" AutoEventWireup="false" Inherits="HSWebUI.HumanManage.SalaryModifyInRedeploy" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>SalaryModifyInRedeploy</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
