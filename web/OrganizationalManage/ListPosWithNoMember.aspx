<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.ListPosWithNoMember" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>ListPosWithNoMember</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="kdg_table" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="OrgUnitFullName" />
        <asp:BoundColumn DataField="position" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
