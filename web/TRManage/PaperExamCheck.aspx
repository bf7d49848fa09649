<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.PaperExamCheck" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PaperExamCheck</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSave" runat="server" OnClientClick="__doPostBack('LbSave', ''); return false;" />
    <erp:KDErpButton id="imgBtnSubmit" runat="server" OnClientClick="__doPostBack('LbSubmit', ''); return false;" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:Table id="tbContent" runat="server" />
    <asp:Label id="lbTitle" runat="server" />
    <input type="hidden" id="examid" runat="server" />
    <input type="hidden" id="msgid" runat="server" />
    <input type="hidden" id="empid" runat="server" />
    <input type="hidden" id="examclassid" runat="server" />
    <input type="hidden" id="hditemnumber" runat="server" />
    <asp:LinkButton id="LbSave" runat="server" />
    <asp:LinkButton id="LbSubmit" runat="server" />
  </form>
</body>
</html>
