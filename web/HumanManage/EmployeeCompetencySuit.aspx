<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.HumanManage.EmployeeCompetencySuit" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>EmployeeCompetencySuit</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <asp:LinkButton id="lbRefresh" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="CmpCode" />
        <asp:BoundColumn DataField="CmpCategory" />
        <asp:BoundColumn DataField="Cmp" />
        <asp:BoundColumn DataField="PositionCmp" />
        <asp:BoundColumn DataField="LevelDescription" />
        <asp:BoundColumn DataField="Comment" />
        <asp:BoundColumn DataField="Importance" />
        <asp:BoundColumn DataField="EmpCmp" />
        <asp:BoundColumn DataField="Suit" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="PageRtnValue" runat="server" />
    <asp:DropDownList id="drpEmp" runat="server" AutoPostBack="true" />
    <asp:DropDownList id="drpPos" runat="server" AutoPostBack="true" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
  </form>
</body>
</html>
