<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveView" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveView</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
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
    <asp:TextBox id="txtAppraiser" runat="server" />
    <asp:RadioButtonList id="rblSendDown" runat="server" />
    <asp:RadioButtonList id="rblAppraisal" runat="server" />
    <asp:Label id="BeCheckerName" runat="server" />
    <asp:Label id="BeCheckerOwnerName" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
