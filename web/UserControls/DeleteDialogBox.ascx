<%@ Control Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.UserControls.DeleteDialogBox" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
  <erp:KDErpButton id="imgBtnSure" runat="server" />
  <erp:KDErpButton id="imgHightLevel" runat="server" />
  <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  <asp:Literal id="ltQuestionInfo" runat="server" />
  <asp:Literal id="ltDeleteItemInfo" runat="server" />
