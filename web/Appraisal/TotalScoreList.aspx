<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.Appraisal.TotalScoreList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>TotalScoreList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:DropDownList id="ddlDoSort" runat="server" AutoPostBack="true">
      <asp:ListItem Value="DESC" />
      <asp:ListItem Value="ASC" />
    </asp:DropDownList>
    <asp:ImageButton id="imgBtnSure" runat="server" />
    <script type="text/javascript"><asp:Literal id="ltscript" runat="server" /></script>
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="PositionName" />
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="Score" />
      </Columns>
    </kd:KDGrid>
  </form>
</body>
</html>
