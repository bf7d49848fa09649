<%@ Page Language="C#" Inherits="Kingdee.Erp.Base.Workflow.workflow.WfProxyList" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>WfProxyList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:ScriptManager id="scriptManager" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false" OnGetDataSource="dgItemList_GetDataSource">
      <Columns>
        <asp:BoundColumn DataField="FStatusName" />
        <asp:BoundColumn DataField="FAgentCode" />
        <asp:BoundColumn DataField="FAgent" />
        <asp:BoundColumn DataField="FAgentPositionFullName" />
        <asp:BoundColumn DataField="FPrincipalCode" />
        <asp:BoundColumn DataField="FPrincipal" />
        <asp:BoundColumn DataField="FPrincipalPositionFullName" />
        <asp:BoundColumn DataField="FStartDate" />
        <asp:BoundColumn DataField="FEndDate" />
        <asp:BoundColumn DataField="FCreateDate" />
        <asp:BoundColumn DataField="FAccount" />
        <asp:BoundColumn DataField="FNote" />
      </Columns>
    </kd:KDGrid>
    <uc1:framebase id="MyBanner1" runat="server" />
    <input type="hidden" id="hdSelect" runat="server" />
    <input type="hidden" id="hdWhere" runat="server" />
    <input type="hidden" id="hdWhereAdvance" runat="server" />
    <input type="hidden" id="hdSort" runat="server" />
    <input type="hidden" id="hdSelectedIds" runat="server" />
    <asp:Button id="lbQuery" runat="server" OnClick="lbQuery_Click" />
  </form>
</body>
</html>
