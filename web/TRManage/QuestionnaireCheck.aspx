<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.QuestionnaireCheck" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionnaireCheck</title>
</head>
<body>
  <form id="Form1" runat="server">
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Table id="tbContent" runat="server" />
    <erp:KDErpButton id="imgBtnSubmit" runat="server" />
    <asp:Label id="lbTitle" runat="server" />
    <input type="hidden" id="qiid" runat="server" />
    <input type="hidden" id="msgid" runat="server" />
    <input type="hidden" id="empid" runat="server" />
    <input type="hidden" id="hditemnumber" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
