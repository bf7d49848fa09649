<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CydaLix.CydaLixPreview" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CydaLixPreview</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:TemplateColumn><ItemTemplate><%# GetRptType(Convert.ToInt32(Eval("ReportType"))) %></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </kd:KDGrid>
    <script>var itemid = ''; document.onclick = function (e) { itemid = e.target.getAttribute('itemid') || itemid; };</script>
    <a href="#" onclick="window.open('CydaLixPreviewFilter.aspx?NoteId=' + itemid)">预览</a>
    <a href="#" onclick="window.open('CydaLixDataInfo.aspx?Source=view&amp;NoteId=' + itemid)">套打表</a>
  </form>
</body>
</html>
