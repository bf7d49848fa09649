<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.QuestionnaireItemEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionnaireItemEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="qiid" runat="server" />
    <input type="hidden" id="qid" runat="server" />
    <asp:CheckBox id="cbContinue" runat="server" />
    <asp:TextBox id="txtContent" runat="server" />
    <asp:TextBox id="txtTitle" runat="server" />
    <asp:TextBox id="txtNumber" runat="server" />
    <asp:TextBox id="txtPoint" runat="server" />
    <asp:Label id="Status" runat="server" />
    <erp:KDErpButton id="ImageOK" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <asp:DropDownList id="ddlQuestionPoint" runat="server" />
  </form>
</body>
</html>
