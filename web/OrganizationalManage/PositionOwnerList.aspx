<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.OrganizationalManage.PositionOwnerList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionOwnerList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:HyperLink id="positionname" runat="server" />
    <asp:HyperLink id="excuter" runat="server" />
    <asp:HyperLink id="belongto" runat="server" />
    <asp:HyperLink id="workout" runat="server" />
    <asp:HyperLink id="currentcount" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
      </Columns>
    </kd:KDGrid>
    <asp:DropDownList id="drppositionlevel" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
