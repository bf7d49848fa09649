<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.CMPManage.RuleScheme" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RuleScheme</title>
</head>
<body>
  <form id="Form1" runat="server">
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="Remark" />
        <asp:BoundColumn DataField="CreateDate" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbnDelete" runat="server" />
    <input type="hidden" id="hdSchemeId" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
