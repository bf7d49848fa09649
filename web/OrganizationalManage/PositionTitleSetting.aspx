<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionTitleSetting" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionTitleSetting</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="CategoryName" />
        <asp:BoundColumn DataField="SpecialityName" />
        <asp:BoundColumn DataField="LevelName" />
        <asp:BoundColumn DataField="Description" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbrefstandard" runat="server" />
    <input type="hidden" id="refstandard" runat="server" />
  </form>
</body>
</html>
