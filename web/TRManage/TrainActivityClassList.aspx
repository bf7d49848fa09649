<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.TrainActivityClassList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TrainActivityClassList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ClassName" />
        <asp:BoundColumn DataField="ClassTypeName" />
        <asp:BoundColumn DataField="PlanHours" />
        <asp:BoundColumn DataField="PlanStartDate" />
        <asp:BoundColumn DataField="PlanEndDate" />
        <asp:BoundColumn DataField="IsSent" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbnQuery" runat="server" />
    <asp:LinkButton id="lbnDelete" runat="server" />
    <asp:LinkButton id="lbnSend" runat="server" />
    <input type="hidden" id="hdActivityId" runat="server" />
    <input type="hidden" id="hdClassId" runat="server" />
    <input type="hidden" id="hdCondition" runat="server" />
    <input type="hidden" id="hdIsReSendMessage" runat="server" />
    <script><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
