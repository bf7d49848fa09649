<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.CompetencyEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CompetencyEdit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox id="txtCode" runat="server" />
    <asp:TextBox id="txtComment" runat="server" />
    <asp:TextBox id="txtRemark" runat="server" />
    <erp:KDErpButton id="imgBtnSure" runat="server" OnClientClick="__doPostBack('lbSure', ''); return false;" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <erp:KDXGrid id="KDXGrid1" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <asp:LinkButton id="lbSure" runat="server" />
    <asp:TextBox id="txtTrainClassName" runat="server" />
    <asp:TextBox id="txtTrainClassCode" runat="server" />
    <asp:TextBox id="txtTrainClassType" runat="server" />
    <asp:TextBox id="txtUnit" runat="server" />
    <asp:DropDownList id="ddlIsPublic" runat="server" />
    <input type="hidden" id="hdTypeIds" runat="server" />
    <asp:CheckBox id="cbxShowClass" runat="server" />
    <input type="hidden" id="hdUnitId" runat="server" />
    <input type="hidden" id="hdBeginDate" runat="server" />
    <input type="hidden" id="hdEndDate" runat="server" />
    <asp:CheckBox id="cbxShowMatchScheme" runat="server" />
    <input type="hidden" id="hdMatchRules" runat="server" />
    <input type="hidden" id="hdClassTypeId" runat="server" />
  </form>
</body>
</html>
