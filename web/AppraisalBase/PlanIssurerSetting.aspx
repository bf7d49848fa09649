<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.AppraisalBase.PlanIssurerSetting" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PlanIssurerSetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label id="MessInfo" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="FExecuterName" />
        <asp:BoundColumn DataField="FExecuterPosition" />
        <asp:BoundColumn DataField="FIssurerName" />
        <asp:BoundColumn DataField="FIssurerPosition" />
        <asp:TemplateColumn><ItemTemplate><asp:CheckBox id="chkViewPermission" runat="server" Checked='<%# Eval("FPermission").ToString() == "1" || Eval("FPermission").ToString() == "3" %>' /></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><asp:CheckBox id="chkIssurePermission" runat="server" Checked='<%# Eval("FPermission").ToString() == "3" %>' /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:CheckBox id="chkViewHighUpPlan" runat="server" />
    <asp:LinkButton id="lbnSave" runat="server" />
    <asp:LinkButton id="lbnSelectAll" runat="server" />
    <asp:LinkButton id="lbnClearAll" runat="server" />
    <asp:Literal id="lt_script" runat="server" />
  </form>
</body>
</html>
