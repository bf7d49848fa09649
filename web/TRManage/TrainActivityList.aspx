<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivityList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Code" />
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="Budget" />
        <asp:BoundColumn DataField="CustomSpan" />
        <asp:BoundColumn DataField="StartDate" />
        <asp:BoundColumn DataField="EndDate" />
        <asp:BoundColumn DataField="RunStatus" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbnQuery" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <asp:LinkButton id="lbnDelete" runat="server" />
    <asp:LinkButton id="lbnConfirm" runat="server" />
    <asp:LinkButton id="lbnStart" runat="server" />
    <asp:LinkButton id="lbnEnd" runat="server" />
    <input type="hidden" id="canSubmit" runat="server" />
    <asp:LinkButton id="lbnAntiAudit" runat="server" />
    <input type="hidden" id="hdUseWorkFlow" runat="server" />
    <input type="hidden" id="hdActivityId" runat="server" />
    <input type="hidden" id="hdKCKHTitle" runat="server" />
    <input type="hidden" id="hdGWPJTitle" runat="server" />
  </form>
</body>
</html>
