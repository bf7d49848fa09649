<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.RedeployEmpList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RedeployEmpList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="EmployeeName" />
        <asp:BoundColumn DataField="TransationType" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="ApplicationDate" />
        <asp:BoundColumn DataField="EffectiveDate" />
      </Columns>
    </kd:KDGrid>
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
