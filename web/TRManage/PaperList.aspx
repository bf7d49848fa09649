<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.TRManage.PaperList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>PaperList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="KDGrid1" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="Name" />
        <asp:BoundColumn DataField="UnitName" />
        <asp:BoundColumn DataField="ItemAmount" />
        <asp:BoundColumn DataField="TotalScore" />
        <asp:BoundColumn DataField="CreateDate" />
        <asp:BoundColumn DataField="IsUsed" />
        <asp:BoundColumn DataField="Origin" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbQuery" runat="server" />
    <asp:LinkButton id="lbExport" runat="server" />
    <input type="hidden" id="Condition" runat="server" />
    <input type="hidden" id="selectedids" runat="server" />
    <input type="hidden" id="Rangecodes" runat="server" />
    <asp:LinkButton id="LinkDelete" runat="server" />
    <input type="hidden" id="selectcompanyids" runat="server" />
  </form>
</body>
</html>
