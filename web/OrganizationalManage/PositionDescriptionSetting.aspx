<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionDescriptionSetting" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionDescriptionSetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Literal id="txtPurpose" runat="server" />
    <asp:TextBox id="txtResp" runat="server" />
    <input type="hidden" id="hdBeginDate" runat="server" />
    <input type="hidden" id="hdEndDate" runat="server" />
    <asp:DataGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </asp:DataGrid>
    <asp:DataGrid id="dgDutyList" runat="server" AutoGenerateColumns="true" />
    <asp:DataGrid id="dgExtraReqList" runat="server" AutoGenerateColumns="true" />
    <asp:Literal id="txtDesc" runat="server" />
    <asp:LinkButton id="btDelSkill" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <asp:LinkButton id="lbsave" runat="server" />
    <asp:LinkButton id="lbaddskill" runat="server" />
    <asp:Literal id="PositionName" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <asp:Literal id="OrgUnitName" runat="server" />
    <asp:CheckBox id="PassByEndDate" runat="server" />
  </form>
</body>
</html>
