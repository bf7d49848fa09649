<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.SysManage.PersonalPermissionList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PersonalPermissionList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="name" />
        <asp:TemplateColumn><ItemTemplate><a href="#" onclick="window.open('UserPermissionRangeViewer.aspx?PermissionID=<%# Eval("ID") %>&PositionID=' + document.getElementById('ddlSelectedPosition').value); return false;">范围</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <asp:DropDownList id="ddlSelectedPosition" runat="server" />
    <uc1:framebase id="MyBanner1" runat="server" />
  </form>
</body>
</html>
