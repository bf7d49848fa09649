<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.EmpSuggest" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmpSuggest</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="Image1" runat="server" />
    <asp:TextBox id="txtTitle" runat="server" />
    <asp:TextBox id="txtContent" runat="server" />
    <erp:KDErpButton id="OKBtn" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="Path" runat="server" />
  </form>
</body>
</html>
