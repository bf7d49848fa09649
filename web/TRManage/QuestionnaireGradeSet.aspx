<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.QuestionnaireGradeSet" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>QuestionnaireGradeSet</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgCancel" runat="server" />
    <erp:KDXGrid id="KDXGrid1" runat="server">
      <erp:Header>
        <erp:HeaderColumn />
        <erp:HeaderColumn />
        <erp:HeaderColumn />
      </erp:Header>
    </erp:KDXGrid>
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtTotalScore" runat="server" />
    <asp:TextBox id="txtAvgScore" runat="server" />
    <erp:KDErpButton id="btnOK" runat="server" />
    <input type="hidden" id="pid" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
    <input type="hidden" id="hdAction" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
