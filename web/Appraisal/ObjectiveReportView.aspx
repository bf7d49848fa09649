<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveReportView" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveReportView</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDErpButton id="imgBtnPrior" runat="server" />
    <erp:KDErpButton id="imgBtnNext" runat="server" />
    <asp:TextBox id="txtPerformer" runat="server" />
    <asp:TextBox id="txtCreator" runat="server" />
    <asp:TextBox id="txtPerformerPosition" runat="server" />
    <asp:TextBox id="txtCreatorPosition" runat="server" />
    <asp:Label id="lbCode" runat="server" />
    <asp:Label id="lbObjectiveCategory" runat="server" />
    <asp:Label id="lbWeight" runat="server" />
    <asp:Label id="lbSolution" runat="server" />
    <asp:Label id="lbPeriod" runat="server" />
    <input type="hidden" id="hdDate" runat="server" />
    <input type="hidden" id="hdDate1" runat="server" />
    <asp:TextBox id="txtContent" runat="server" />
    <asp:TextBox id="txtComment" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <asp:RadioButtonList id="rblSendDown" runat="server" />
    <asp:RadioButtonList id="rblAppraisal" runat="server" />
    <asp:LinkButton id="lbPrior" runat="server" />
    <asp:LinkButton id="lbNext" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
