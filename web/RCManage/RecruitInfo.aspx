<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.RCManage.RecruitInfo" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>RecruitInfo</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="kdGrid" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="ReqNumber" />
        <asp:BoundColumn DataField="ActivityName" />
        <asp:BoundColumn DataField="AnnouceDate" />
        <asp:BoundColumn DataField="AnnouceTypeDesc" />
      </Columns>
    </kd:KDGrid>
    <input type="hidden" id="hdCondition" runat="server" />
    <input type="hidden" id="hdSelectIds" runat="server" />
    <asp:LinkButton id="lbQuery" runat="server" />
    <asp:LinkButton id="lbSubmit" runat="server" Text="应聘" />
    <script>document.onclick = function (e) { var id = e.target.getAttribute('itemid'); if (id) hdSelectIds.value = id; };</script>
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
