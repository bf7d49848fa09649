<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveModify" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveModify</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:TextBox id="txtCategory" runat="server" />
    <asp:DropDownList id="ddlPeriod" runat="server" />
    <asp:DropDownList id="ddlSolution" runat="server" />
    <asp:TextBox id="txtPercent" runat="server" />
    <asp:TextBox id="txtPerformer" runat="server" />
    <asp:TextBox id="txtContent" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:TextBox id="txtCreator" runat="server" />
    <asp:TextBox id="txtPerformerPosition" runat="server" />
    <asp:TextBox id="txtCreatorPosition" runat="server" />
    <asp:TextBox id="txtLeftWeight" runat="server" />
    <asp:TextBox id="txtComment" runat="server" />
    <asp:TextBox id="txtSendDownWeight" runat="server" />
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtAppraiser" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <input type="hidden" id="hdCreateID" runat="server" />
    <input type="hidden" id="hdDate" runat="server" />
    <input type="hidden" id="hdDate1" runat="server" />
    <input type="hidden" id="hdSendDown" runat="server" />
    <input type="hidden" id="hdIsSelf" runat="server" />
    <input type="hidden" id="hdRefID" runat="server" />
    <input type="hidden" id="hdCategoryId" runat="server" />
    <input type="hidden" id="hdFlagValue" runat="server" />
    <input type="hidden" id="hdEssentialityId" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <asp:Image id="imgSelectType" runat="server" />
    <asp:Label id="BeCheckerName" runat="server" />
    <asp:Label id="BeCheckerOwnerName" runat="server" />
    <asp:Panel id="pnlUnitSelect" runat="server" />
    <asp:Panel id="pnlEmpSelect" runat="server" />
  </form>
</body>
</html>
