<%@ Page Language="C#" AutoEventWireup="false" Inherits="SylaTro.CMPManage.PositionCompetencyView" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PositionCompetencyView</title>
</head>
<body>
  <form id="Form1" runat="server">
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="LevelName" />
        <asp:BoundColumn DataField="ImportName" />
      </Columns>
    </kd:KDGrid>
    <uc1:framebase id="MyBanner1" runat="server" />
    <a href="../Public/ReportFilter.aspx?Type=PositionCompetencyView&amp;path=../CMPManage/PositionCompetencyView.aspx">过滤</a>
  </form>
</body>
</html>
