<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.HiredList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="erp" Namespace="Kingdee.ERP.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>HiredList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <erp:KDErpButton id="btn_sure" runat="server" />
    <erp:KDErpButton id="btn_cancel" runat="server" />
    <kd:KDGrid id="kdGrid" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ApplicantName" />
        <asp:BoundColumn DataField="Sex" />
        <asp:BoundColumn DataField="Age" />
        <asp:TemplateColumn><ItemTemplate><%# GetCompanyName(new Kingdee.ERP.HRMS.BusinessFacade.RCSystem.InterView(((System.Data.DataRowView)Container.DataItem).Row)) %></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="PositionName" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdCondition" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
  </form>
</body>
</html>
