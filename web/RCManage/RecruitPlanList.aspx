<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.RecruitPlanList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RecruitPlanList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="UnitID" />
        <asp:BoundColumn DataField="PrincipalUnit" />
        <asp:BoundColumn DataField="StartDate" />
        <asp:BoundColumn DataField="EndDate" />
        <asp:TemplateColumn><ItemTemplate><%# GetStatus(DataBinder.Eval(Container.DataItem, "ApproveStatus")) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbnQuery" runat="server" />
    <asp:LinkButton id="lbnDelete" runat="server" />
    <asp:LinkButton id="lbnConfirm" runat="server" />
    <input type="hidden" id="planId" runat="server" />
    <input type="hidden" id="canSubmit" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <input type="hidden" id="hdUseWorkFlow" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
