<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.AppraisalBase.LevelScoreEdit" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>LevelScoreEdit</title>
</head>
<body>
  <form id="LevelScoreGroupEdit" runat="server">
    <erp:KDErpButton id="btn_sure_1" runat="server" OnClientClick="__doPostBack('lbnSave', ''); return false;" />
    <erp:KDErpButton id="btn_cancel_1" runat="server" />
    <asp:LinkButton id="lbnSave" runat="server" />
    <asp:Label id="lbStatus" runat="server" />
    <asp:CheckBox id="chkContinous" runat="server" />
    <asp:TextBox id="txtOrderIndex" runat="server" />
    <asp:DropDownList id="ddlDefault" runat="server" />
    <asp:TextBox id="txtName" runat="server" />
    <asp:TextBox id="txtValue" runat="server" />
    <asp:TextBox id="txtDescription" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltScript" runat="server" /></script>
    <asp:Label id="MessInfo" runat="server" />
  </form>
</body>
</html>
