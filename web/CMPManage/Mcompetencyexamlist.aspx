<%@ Page Language="C#" AutoEventWireup="false" Inherits="HrWebUIV92.CMPManage.CompetencyExamList" %>
<%@ Register TagPrefix="uc1" TagName="framebase" Src="~/UserControls/framebase.ascx" %>
<%@ Register TagPrefix="kd" Namespace="Kingdee.Web.UI.WebControls" Assembly="Kingdee" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>CompetencyExamList</title>
</head>
<body>
  <form id="Form1" runat="server">
    <uc1:framebase id="MyBanner1" runat="server" />
    <kd:KDGrid id="dgItemList" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ProjectDesc" />
        <asp:BoundColumn DataField="ProjectName" />
      </Columns>
    </kd:KDGrid>
    <asp:LinkButton id="lbDeleteProject" runat="server" />
    <input type="hidden" id="hdDelID" runat="server" />
    <asp:Literal id="ltscript" runat="server" />
  </form>
</body>
</html>
