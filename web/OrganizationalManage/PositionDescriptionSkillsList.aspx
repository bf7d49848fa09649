<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionDescriptionSkillsList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionDescriptionSkillsList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemListSkills" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdPositionDescID" runat="server" />
    <input type="hidden" id="hdCompanyID" runat="server" />
    <input type="hidden" id="AbleEdit" runat="server" />
    <asp:LinkButton id="lbDrop" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
  </form>
</body>
</html>
