<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Attendance.VocationPeriodSetList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>VocationPeriodSetList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="PeriodName" />
        <asp:BoundColumn DataField="BeginDate" />
        <asp:BoundColumn DataField="EndDate" />
        <asp:BoundColumn DataField="Content" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbAdd" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <asp:LinkButton id="lbDelete" runat="server" />
  </form>
</body>
</html>
