<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.ObjectiveCopy" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ObjectiveCopy</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <asp:ImageButton id="imgBtnRight" runat="server" />
    <asp:ImageButton id="imgBtnLeft" runat="server" />
    <asp:ImageButton id="imgBtnAllRight" runat="server" />
    <asp:ImageButton id="imgBtnAllLeft" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:ListBox id="lbxPerformers" runat="server" />
    <asp:ListBox id="lbxSelectedPerformers" runat="server" />
    <asp:DropDownList id="ddlSolutions" runat="server" />
    <asp:DropDownList id="ddlPeriods" runat="server" />
    <input type="hidden" id="hdType" runat="server" />
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:RadioButtonList id="rbnObjectiveCopyMode" runat="server" />
    <asp:Label id="lblSelectTitle1" runat="server" />
    <asp:Label id="lblSelectTitle2" runat="server" />
  </form>
</body>
</html>
