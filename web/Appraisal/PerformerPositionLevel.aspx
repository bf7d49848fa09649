<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.PerformerPositionLevel" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PerformerPositionLevel</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn><ItemTemplate><asp:Label id="lblJobLevel" runat="server" Text='<%# Eval("JobClassName") %>' /></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><asp:CheckBox id="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <erp:KDErpButton id="imgBtnSure" runat="server" />
    <erp:KDErpButton id="imgBtnCancel" runat="server" />
    <asp:LinkButton id="lbtnSelectAll" runat="server" />
    <asp:LinkButton id="lbtnClearAll" runat="server" />
    <asp:LinkButton id="lbtnGetSelectedItems" runat="server" />
    <asp:Literal id="ltrScript" runat="server" />
  </form>
</body>
</html>
